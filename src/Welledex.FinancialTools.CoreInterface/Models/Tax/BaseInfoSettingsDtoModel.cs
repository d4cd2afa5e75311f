namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

/// <summary>
/// Holds the tax API base URL, memory id and private key as plain strings.
/// </summary>
public class BaseInfoSettingsDtoModel
{
    public string BaseUrl { get; set; }
    public string MemoryId { get; set; }
    public string PrivateKey { get; set; }
}
