/*
 * Wraps the shared `TaxApiService.Instance` tax client and returns results as result objects.
 * `Init` does three things: it configures that singleton with the API URL, memory id and cleaned
 * private key, fetches server information, and requests a token. The service counts as initialized
 * only when a non-blank token comes back. `GenerateTaxId`, `Send`, `SetInvalidation` and the
 * inquiry methods check that per-instance flag first and return a failed result with a message
 * instead of calling the API; `GetServerInformation` instead retries initialization itself. `Send`
 * and `SetInvalidation` convert an invoice model to a DTO and submit it as a one-item batch, the
 * inquiries map returned results through `ToDto`, and `ProcessTaxApiInquiryData` parses an inquiry
 * payload without touching the API.
 */
using System.Net;
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.Core.Helper;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.Core.Poco;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Dto.Transfer;
using TaxCollectData.Library.Enums;

namespace Welledex.FinancialTools.Core.Services;

internal class CoreTaxApiService : BaseServices.ServiceBase<InvoiceDtoModel>, ICoreTaxApiService
{
    /// <summary>
    /// Set true only at the end of a successful `Init`. It is cleared at the start of every `Init`,
    /// so a failed reconfiguration leaves the guarded methods refusing to run rather than relying
    /// on the earlier state, even though the configuration itself lives on the shared singleton.
    /// </summary>
    private bool isInit;

    #region "IDisposable Support"

    private bool _disposed;

    /// <summary>
    /// Only records disposal and releases nothing; nothing in this class reads `_disposed`.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        _disposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
        // The finalizer calls the same path with `false`, so suppressing it avoids a second pass
        // once `Dispose` has run.
        GC.SuppressFinalize(this);
    }

    ~CoreTaxApiService()
    {
        Dispose(false);
    }

    #endregion

    public void Init(string? taxApiUrl, string? taxMemoryId, string? taxPrivateKey)
    {
        isInit = false;
        // The private key goes through `CleanKey` before being wrapped in the signatory config;
        // the `null` and empty-string arguments are passed as they stand.
        TaxApiService.Instance.Init(taxMemoryId,
            new SignatoryConfig(StringHelper.CleanKey(taxPrivateKey), null),
            new NormalProperties(ClientType.Client, ""), taxApiUrl);
        // This call is outside the try block, so a failure here propagates to the caller instead
        // of being logged; its result is discarded.
        TaxApiService.Instance.TaxApis.GetServerInformation();

        TokenModel? tokenModel = null;
        // A token failure is logged and swallowed, leaving `tokenModel` null so `isInit` stays
        // false.
        try
        {
            tokenModel = TaxApiService.Instance.TaxApis.RequestToken();
        }
        catch (Exception ex)
        {
            BusinessPerformance.Performances.PerformanceLogToolsHelper.ErrorToolsHelperSaveLogErrorManually(ex, GetType());
        }

        // A null model, a null token or a whitespace-only token all count as a failed
        // initialization.
        if (tokenModel != null && !string.IsNullOrWhiteSpace(tokenModel.Token))
        {
            isInit = true;
        }
    }

    /// <summary>
    /// Reinitializes every time, even when already initialized, so it also serves to switch
    /// configuration.
    /// </summary>
    public bool CheckConnection(string? taxApiUrl, string? taxMemoryId, string? taxPrivateKey)
    {
        Init(taxApiUrl, taxMemoryId, taxPrivateKey);
        return isInit;
    }

    public ErrorExceptionResult<ServerInformationDtoModel> GetServerInformation(string? taxApiUrl, string? taxMemoryId, string? taxPrivateKey)
    {
        ErrorExceptionResult<ServerInformationDtoModel> response = new();
        // Unlike the other guarded methods, this one attempts initialization from the configs
        // passed in before giving up.
        if (!isInit)
        {
            CheckConnection(taxApiUrl, taxMemoryId, taxPrivateKey);
            if (!isInit)
            {
                response.IsSuccess = false;
                response.ErrorMessage = "Invalid Tax Api Configs...";
                return response;
            }
        }

        // Queries the server again even though `Init` already did so; exceptions from this call
        // are not caught.
        ServerInformationModel resultInformation = TaxApiService.Instance.TaxApis.GetServerInformation();

        response.Item.ServerTime = resultInformation.ServerTime;
        response.Item.PublicKeys = resultInformation.PublicKeys;

        return response;
    }

    public ErrorExceptionResult<GenerateTaxDtoModel> GenerateTaxId(DateTime invoiceCreateDate,
        string? taxMemoryId, long serialNumber)
    {
        ErrorExceptionResult<GenerateTaxDtoModel> response = new();
        if (!isInit)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Tax Api Not Initialized...";
            return response;
        }

        // The memory id used here comes from this call's argument and need not match the one given
        // to `Init`.
        string? taxId = TaxApiService.Instance.TaxIdGenerator.GenerateTaxId(taxMemoryId, serialNumber,
            invoiceCreateDate);

        response.Item.TaxId = taxId;
        return response;
    }

    public ErrorExceptionResult<SendDtoModel> Send(InvoiceDtoModel? invoiceModel)
    {
        ErrorExceptionResult<SendDtoModel> response = new();
        if (!isInit)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Tax Api Not Initialized...";
            return response;
        }

        // The `!` only silences the compiler; a null model or null `Header` throws
        // `NullReferenceException` here.
        if (string.IsNullOrEmpty(invoiceModel!.Header.Taxid))
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Generate Tax Id Before Sending Invoice...";
            return response;
        }

        // Header, body lines and payments are each converted by their own `ToDto` extension.
        InvoiceDto invoiceDto = new()
        {
            Header = invoiceModel.Header.ToDto(),
            Body = invoiceModel.Bodys.ToDto(),
            Payments = invoiceModel.Payments.ToDto()
        };

        // These are process-wide static settings applied before every submission; they enable TLS
        // 1.2 and 1.3 and the Expect: 100-continue handshake for all later requests in the
        // process.
        ServicePointManager.Expect100Continue = true;
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12
                                               | SecurityProtocolType.Tls13;

        // The invoice is sent as a batch of one. `IsSuccess` is set as soon as the call returns,
        // so whether the server accepted it must be read from the returned `HttpResponse`.
        HttpResponse<AsyncResponseModel> resultSendInvoices = TaxApiService.Instance.TaxApis
            .SendInvoices(new List<InvoiceDto>() { invoiceDto }, null);
        response.IsSuccess = true;
        response.Item.Response = resultSendInvoices;

        return response;
    }

    public ErrorExceptionResult<SendDtoModel> SetInvalidation(InvoiceDtoModel? invoiceModel)
    {
        ErrorExceptionResult<SendDtoModel> response = new();
        if (!isInit)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Tax Api Not Initialized...";
            return response;
        }

        if (string.IsNullOrEmpty(invoiceModel!.Header.Taxid))
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Generate Tax Id Before Sending Invoice...";
            return response;
        }

        // Setting `Ins` to 3 mutates the caller's model before conversion; apart from this line,
        // the submission path is the same as `Send`.
        invoiceModel.Header.Ins = 3;
        InvoiceDto invoiceDto = new()
        {
            Header = invoiceModel.Header.ToDto(),
            Body = invoiceModel.Bodys.ToDto(),
            Payments = invoiceModel.Payments.ToDto()
        };

        ServicePointManager.Expect100Continue = true;
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12
                                               | SecurityProtocolType.Tls13;

        HttpResponse<AsyncResponseModel> resultSendInvoices = TaxApiService.Instance.TaxApis
            .SendInvoices(new List<InvoiceDto>() { invoiceDto }, null);
        response.IsSuccess = true;
        response.Item.Response = resultSendInvoices;

        return response;
    }

    public ErrorExceptionResult<InquiryModel> InquiryByReferenceId(List<string> referenceNumbers)
    {
        ErrorExceptionResult<InquiryModel> response = new();

        if (!isInit)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Tax Api Not Initialized...";
            return response;
        }

        // A null result fails the call, while an empty list succeeds with an empty `ListItems`.
        List<InquiryResultModel>? inquiryResult = TaxApiService.Instance.TaxApis.InquiryByReferenceId(referenceNumbers);
        if (inquiryResult == null)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "out Api Is Null";
            return response;
        }

        response.ListItems = inquiryResult.Select(p =>
        {
            return p.ToDto();
        }).ToList();
        return response;
    }

    public ErrorExceptionResult<InquiryModel> InquiryByUid(string uid, string memoryId)
    {
        ErrorExceptionResult<InquiryModel> response = new();

        if (!isInit)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Tax Api Not Initialized...";
            return response;
        }

        // Queries a single uid paired with the given memory id.
        List<InquiryResultModel>? inquiryResult = TaxApiService.Instance.TaxApis
            .InquiryByUidAndFiscalId(new List<UidAndFiscalId>()
            {
                new(uid, memoryId)
            });
        if (inquiryResult == null)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "out Api Is Null";
            return response;
        }

        // On an empty list `FirstOrDefault` yields null, and that null is handed to `ToDto`.
        response.Item = inquiryResult.FirstOrDefault().ToDto();
        return response;
    }

    public ErrorExceptionResult<InquiryModel> InquiryByTime(string time)
    {
        ErrorExceptionResult<InquiryModel> response = new();

        if (!isInit)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Tax Api Not Initialized...";
            return response;
        }

        // The time string is forwarded unchanged, without parsing or validation.
        List<InquiryResultModel>? inquiryResult = TaxApiService.Instance.TaxApis.InquiryByTime(time);
        if (inquiryResult == null)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "out Api Is Null";
            return response;
        }

        response.ListItems = inquiryResult.Select(p =>
        {
            return p.ToDto();
        }).ToList();
        return response;
    }

    public ErrorExceptionResult<InquiryModel> InquiryByTimeRange(string startTime, string endTime)
    {
        ErrorExceptionResult<InquiryModel> response = new();

        if (!isInit)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "Tax Api Not Initialized...";
            return response;
        }

        List<InquiryResultModel>? inquiryResult =
            TaxApiService.Instance.TaxApis.InquiryByTimeRange(startTime, endTime);
        if (inquiryResult == null)
        {
            response.IsSuccess = false;
            response.ErrorMessage = "out Api Is Null";
            return response;
        }

        response.ListItems = inquiryResult.Select(p =>
        {
            return p.ToDto();
        }).ToList();
        return response;
    }

    /// <summary>
    /// Needs no initialization. It combines a status, a packet type and a JSON payload into a
    /// success flag and a list of error details.
    /// </summary>
    public InquiryObjectResultModel ProcessTaxApiInquiryData(string packetType, string status, string data)
    {
        InquiryObjectResultModel response = new();

        // `IsNullOrEmpty` already covers null; whitespace-only data is not rejected here and goes
        // on to the status switch.
        if (data == null || string.IsNullOrEmpty(data))
        {
            response.Error = new Amazon.Runtime.Internal.AutoConstructedList<InquiryObjectResultDetailModel>
            {
                new InquiryObjectResultDetailModel
                {
                    // The single error entry uses code "400" to mark the missing payload.
                    code = "400",
                    message = "ProcessTaxApiInquiryData data is null"
                }
            };
            response.Success = false;
            return response;
        }

        // Appended to the NOT_FOUND and PENDING messages so the caller sees the raw inputs; for
        // example, status "PENDING" with packet type "x" adds " status:(PENDING) packetType:(x)".
        string info = $" status:({status}) packetType:({packetType})";
        switch (status)
        {
            // For this status the payload is not parsed; only its presence was checked above.
            case "NOT_FOUND":
                response.Success = false;
                response.Error = new()
                {
                    new InquiryObjectResultDetailModel
                    {
                        code = "NOT_FOUND",
                        message = "چنین صورتحسابی در سامانه یافت نشد." + info
                    }
                };
                break;
            case "PENDING":
                response.Success = false;
                response.Error = new()
                {
                    new InquiryObjectResultDetailModel
                    {
                        // Pending entries use code "0" rather than the status name.
                        code = "0",
                        message = "این صورتحساب هنوز پردازش نشده است." + info
                    }
                };
                break;
            case "FAILED":
                {
                    // For these packet types, and for "invoice.v01" below, the payload is an
                    // object whose `error` array is copied entry by entry into detail models,
                    // keeping code and message.
                    if (packetType == "receive_invoice_confirm" || packetType == "error")
                    {
                        InquiryErrorObjectResultModel resultErrorObject = ClientJsonHelper
                            .JsonHelperDeserializeObject(data, new InquiryErrorObjectResultModel());
                        response.Success = false;
                        response.Error = resultErrorObject.error.Select(p =>
                        {
                            return new InquiryObjectResultDetailModel
                            {
                                code = p.code,
                                message = p.message
                            };
                        }).ToList();
                    }
                    else if (packetType == "invoice.v01")
                    {
                        InquiryErrorObjectResultModel resultErrorObject = ClientJsonHelper
                            .JsonHelperDeserializeObject(data, new InquiryErrorObjectResultModel());
                        response.Success = false;
                        response.Error = resultErrorObject.error.Select(p =>
                        {
                            return new InquiryObjectResultDetailModel
                            {
                                code = p.code,
                                message = p.message
                            };
                        }).ToList();
                    }
                    else
                    {
                        // Any other packet type with FAILED status expects the payload to be a
                        // bare JSON array of detail entries, used directly as the error list.
                        List<InquiryObjectResultDetailModel> resultErrorObject = ClientJsonHelper
                            .JsonHelperDeserializeObject(data, new List<InquiryObjectResultDetailModel>());
                        response.Success = false;
                        response.Error = resultErrorObject;
                    }
                }
                break;
            default:
                // Every other status replaces `response` with the deserialized payload, so fields
                // set earlier are not kept.
                response = ClientJsonHelper.JsonHelperDeserializeObject(data, response);
                // `Success` is derived from the parsed errors: an `Error` list with two entries
                // gives false, while a null or empty list gives true.
                if (response.Error != null && response.Error.Count > 0)
                {
                    response.Success = false;
                }
                else
                {
                    response.Success = true;
                }
                break;
        }

        return response;
    }
}
