namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Listing row: invoice id and number, status and type as numbers plus display text, and the tax
/// id.
/// </summary>
public class GetAllInvoicesOutputRenderModel
{
    public long InvoiceId { get; set; }
    public string InvoiceNo { get; set; }
    public int Status { get; set; }
    public string StatusStr { get; set; }
    public int Type { get; set; }
    public string TypeStr { get; set; }
    public string TaxId { get; set; }
}
