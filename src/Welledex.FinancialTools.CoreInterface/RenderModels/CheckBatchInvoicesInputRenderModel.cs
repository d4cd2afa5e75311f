namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Input listing the invoice ids to check together.
/// </summary>
public class CheckBatchInvoicesInputRenderModel
{
    public List<string> InvoiceIds { get; set; }
}
