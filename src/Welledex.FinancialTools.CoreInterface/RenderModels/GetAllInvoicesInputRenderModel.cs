namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Listing filters, each nullable so that an unset filter can be told apart from zero.
/// </summary>
public class GetAllInvoicesInputRenderModel
{
    public int? Status { get; set; }
    public int? Type { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
}
