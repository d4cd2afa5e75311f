namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Stored tax settings: base URL, memory id and private key, all strings.
/// </summary>
public class GetBaseInfoSettingsOutputRenderModel
{
    public string BaseUrl { get; set; }
    public string MemoryId { get; set; }
    public string PrivateKey { get; set; }
}
