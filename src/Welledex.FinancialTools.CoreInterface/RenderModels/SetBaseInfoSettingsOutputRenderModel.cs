namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Carries only a success flag.
/// </summary>
public class SetBaseInfoSettingsOutputRenderModel
{
    public bool IsSuccessful { get; set; }
}
