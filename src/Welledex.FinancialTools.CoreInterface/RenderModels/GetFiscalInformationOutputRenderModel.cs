namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Fiscal details: trade name, fiscal status and economic code, all as strings.
/// </summary>
public class GetFiscalInformationOutputRenderModel
{
    public string NameTrade { get; set; }
    public string FiscalStatus { get; set; }
    public string EconomicCode { get; set; }
}
