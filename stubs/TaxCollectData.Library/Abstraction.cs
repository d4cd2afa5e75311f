// Stand-in for the tax organisation's SDK (TaxCollectData.Library), which cannot be had: the interfaces the parts use.
using TaxCollectData.Library.Dto;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.Transfer;

namespace TaxCollectData.Library.Abstraction;

public interface ITaxApis
{
    ServerInformationModel GetServerInformation();
    TokenModel RequestToken();
    EconomicCodeModel GetEconomicCodeInformation(string economicCode);
    FiscalInformationModel GetFiscalInformation(string memoryId);
    HttpResponse<AsyncResponseModel> SendInvoices(List<InvoiceDto> invoices, Dictionary<string, string>? headers);
    List<InquiryResultModel> InquiryByReferenceId(List<string> referenceNumbers);
    List<InquiryResultModel> InquiryByUidAndFiscalId(List<UidAndFiscalId> uidAndFiscalIds);
    List<InquiryResultModel> InquiryByTime(string persianDate);
    List<InquiryResultModel> InquiryByTimeRange(string startPersianDate, string endPersianDate);
}

public interface ITaxIdGenerator
{
    string GenerateTaxId(string memoryId, long serial, DateTime createDate);
}
