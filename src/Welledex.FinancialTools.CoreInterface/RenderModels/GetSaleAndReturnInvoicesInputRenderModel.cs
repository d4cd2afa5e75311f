namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Date range given as two strings plus an invoice type number.
/// </summary>
public class GetSaleAndReturnInvoicesInputRenderModel
{
    public string FromDate { get; set; }
    public string ToDate { get; set; }
    public int Type { get; set; }
}
