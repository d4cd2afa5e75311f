namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Input holding the economic code to look up.
/// </summary>
public class GetEconomicCodeInformationInputRenderModel
{
    public string EconomicCode { get; set; }
}
