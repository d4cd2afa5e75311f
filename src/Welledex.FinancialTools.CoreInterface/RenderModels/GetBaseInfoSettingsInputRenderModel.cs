namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Empty input, since reading the settings takes no parameters.
/// </summary>
public class GetBaseInfoSettingsInputRenderModel
{
}
