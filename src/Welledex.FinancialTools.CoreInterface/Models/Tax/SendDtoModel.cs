/*
 * Wraps the TaxCollectData library's HttpResponse of AsyncResponseModel returned by a send.
 */
using TaxCollectData.Library.Dto.Transfer;

namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class SendDtoModel
{
    public TaxCollectData.Library.Dto.HttpResponse<AsyncResponseModel> Response { get; set; }
}
