namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// API settings used for the server query: URL, memory id and private key.
/// </summary>
public class GetServerInformationInputRenderModel
{
    public string TaxApiUrl { get; set; }
    public string TaxMemoryId { get; set; }
    public string TaxPrivateKey { get; set; }
}
