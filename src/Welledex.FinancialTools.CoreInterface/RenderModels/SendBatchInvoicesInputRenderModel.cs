namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Same id list shape as the batch check input.
/// </summary>
public class SendBatchInvoicesInputRenderModel
{
    public List<string> InvoiceIds { get; set; }
}
