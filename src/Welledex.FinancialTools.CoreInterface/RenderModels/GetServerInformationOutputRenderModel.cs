using TaxCollectData.Library.Dto.Content;

namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Server time as a number and the published public keys, typed with the tax library's key DTO.
/// </summary>
public class GetServerInformationOutputRenderModel
{
    public long ServerTime { get; set; }
    public List<KeyDto> PublicKeys { get; set; }
}
