namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Input naming the single invoice to check.
/// </summary>
public class CheckInvoiceInputRenderModel
{
    public string InvoiceId { get; set; }
}
