/*
 * Contract for a tax API client whose view model is InvoiceDtoModel. Init, CheckConnection and
 * GetServerInformation receive the API URL, memory id and private key. The other members work with
 * invoices, tax ids generated from a date, memory id and serial number, or inquiries by reference
 * numbers, uid or time.
 */
using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;

namespace Welledex.FinancialTools.Core.Interfaces;

public interface ICoreTaxApiService : IWrapperBase<InvoiceDtoModel>
{
    void Init(string taxApiUrl, string taxMemoryId, string taxPrivateKey);

    /// <summary>
    /// Returns a plain bool, so the cause of a failed check is not reported back to the caller.
    /// </summary>
    bool CheckConnection(string taxApiUrl, string taxMemoryId, string taxPrivateKey);

    ErrorExceptionResult<ServerInformationDtoModel> GetServerInformation(string taxApiUrl, string taxMemoryId, string taxPrivateKey);

    ErrorExceptionResult<GenerateTaxDtoModel> GenerateTaxId(DateTime invoiceCreateDate, string taxMemoryId, long serialNumber);

    ErrorExceptionResult<SendDtoModel> Send(InvoiceDtoModel invoice);

    ErrorExceptionResult<SendDtoModel> SetInvalidation(InvoiceDtoModel invoice);

    /// <summary>
    /// Takes a list, so several reference numbers can be queried in one call.
    /// </summary>
    ErrorExceptionResult<InquiryModel> InquiryByReferenceId(List<string> referenceNumbers);

    ErrorExceptionResult<InquiryModel> InquiryByUid(string uid, string memoryId);

    ErrorExceptionResult<InquiryModel> InquiryByTime(string time);

    ErrorExceptionResult<InquiryModel> InquiryByTimeRange(string startTime, string endTime);

    /// <summary>
    /// Turns raw packet type, status and data strings into an InquiryObjectResultModel, returned
    /// directly rather than wrapped in ErrorExceptionResult.
    /// </summary>
    InquiryObjectResultModel ProcessTaxApiInquiryData(string packetType, string status, string data);
}
