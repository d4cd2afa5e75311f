/*
 * Tax server information: server time as a long and the list of public key DTOs.
 */
using TaxCollectData.Library.Dto.Content;

namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class ServerInformationDtoModel
{
    public long ServerTime { get; set; }
    public List<KeyDto> PublicKeys { get; set; }
}
