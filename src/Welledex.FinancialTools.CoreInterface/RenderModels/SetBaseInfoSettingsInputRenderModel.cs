namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// The private key is a plain string, as in the settings DTO.
/// </summary>
public class SetBaseInfoSettingsInputRenderModel
{
    public string BaseUrl { get; set; }
    public string MemoryId { get; set; }
    public string PrivateKey { get; set; }
}
