namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// FormMain never sets Taxid.
/// </summary>
public class SendInvoiceInputRenderModel
{
    public string InvoiceId { get; set; }
    public string Type { get; set; }
    public string Taxid { get; set; }
}
