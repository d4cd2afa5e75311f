/*
 * Fetches tax API inquiry results for a date range and records them in the same way as the
 * reference-number inquiry. It makes one batch call, then for each item builds a parsed render
 * row, updates the invoice send history matched by reference number, and updates the STI
 * transaction named by that history. The constructor also configures the library's shared
 * TaxApiService instance and keeps its TaxApis, so constructing this process changes state that
 * every user of that instance sees. RenderRun makes its batch call through the core tax service,
 * which is initialised from the same settings. A failed lookup or edit ends the loop early and
 * keeps the rows already added.
 */
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.BusinessInterface.Models;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using TaxCollectData.Library;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Enums;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class InquiryByTimeRangeRenderProcess : RenderProcessBase<InquiryByTimeRangeInputRenderModel, InquiryByTimeRangeOutputRenderModel>, IInquiryByTimeRangeRenderProcess
{
    /// <summary>
    /// Holds the TaxApis object that is read from the shared TaxApiService once the constructor's
    /// Init has run.
    /// </summary>
    private readonly ITaxApis _api;

    /// <summary>
    /// Init runs on the library's static instance each time this class is constructed. It is passed
    /// the memory id, a signatory built from the private key, and standard client properties.
    /// </summary>
    public InquiryByTimeRangeRenderProcess()
    {
        // The configured TaxApiUrl is used when it has any text. When it is null or empty, the
        // branch below passes a fixed fallback endpoint instead.
        if (!string.IsNullOrEmpty(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl))
        {
            TaxApiService.Instance.Init(
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
                new SignatoryConfig(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey, null),
                new NormalProperties(ClientType.Standard, ""),
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl);
        }
        else
        {
            // Apart from the endpoint in the last argument, this call is identical to the one in
            // the branch above.
            TaxApiService.Instance.Init(
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
                new SignatoryConfig(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey, null),
                new NormalProperties(ClientType.Standard, ""),
                "http://master.nta.local/requestsmanager/api/");
        }
        // This line is reached after Init in either branch, so _api is read from the instance as
        // it was just configured.
        _api = TaxApiService.Instance.TaxApis;
    }

    /// <summary>
    /// The returned ListItems holds one row per item reached. For example, if the history edit
    /// fails on the second of three items, two rows come back, and only the first item has its
    /// transaction updated. A thrown exception is reduced to its message.
    /// </summary>
    public override ErrorExceptionResult<InquiryByTimeRangeOutputRenderModel> RenderRun(InquiryByTimeRangeInputRenderModel model)
    {
        var resultRender = new ErrorExceptionResult<InquiryByTimeRangeOutputRenderModel>();
        try
        {
            var resultCore = new ErrorExceptionResult<InquiryModel>();
            using (ICoreTaxApiService instanceService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
            {
                FinancialProgramCCModel setting = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;
                // This core service is initialised separately from the constructor's
                // TaxApiService, using the URL, memory id and private key taken directly from
                // settings.
                instanceService.Init(setting.TaxApiUrl, setting.TaxMemoryId, setting.TaxPrivateKey);
                // Both dates are passed straight from the model. No order or range check is made
                // here.
                resultCore = instanceService.InquiryByTimeRange(model.SearchDateStart,model.SearchDateEnd);
                if (!resultCore.IsSuccess)
                {
                    // No rows exist yet at this point, so the copied error info is the entire
                    // result.
                    resultRender.IsSuccess = false;
                    resultCore.HelperErrorExceptionResultInfoCopyto(resultRender);
                    return resultRender;
                }
            }
            foreach (var itemResult in resultCore.ListItems)
            {
                var resultProcess = new InquiryObjectResultModel();
                // Each item gets its own service instance, which receives no Init call and is used
                // only to turn the packet type, status and data text into success, errors and
                // warnings.
                using (ICoreTaxApiService instanceService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
                {
                    resultProcess = instanceService.ProcessTaxApiInquiryData(itemResult.PacketType, itemResult.Status, itemResult.Data?.ToString());
                }
                // The row is added before any stored record is touched, so if a later step for
                // this item fails, the returned list still ends with this item's row.
                resultRender.ListItems.Add(new InquiryByTimeRangeOutputRenderModel
                {
                    ReferenceNumber = itemResult.ReferenceNumber,
                    Uid = itemResult.Uid,
                    Status = itemResult.Status,
                    Data = itemResult.Data,
                    PacketType = itemResult.PacketType,
                    FiscalId = itemResult.FiscalId,
                    IsSucces = resultProcess.Success,
                    Errors = resultProcess.Error.JsonHelperSerializeObject(),
                    Warnings = resultProcess.Warning.JsonHelperSerializeObject(),
                });
                // invoicesendhistory
                InvoiceSendHistory invoiceSendHistoryItem = null;
                // The history entity is kept in a variable declared outside this block because the
                // transaction step below reads its InvoiceStiId.
                using (ICoreInvoiceSendHistoryService instanceService = PyramidIocConfig.IocConfig.GetInstance<ICoreInvoiceSendHistoryService>())
                {
                    var invoiceSendHistoryResult = instanceService.GetOneByReferenceNumber(itemResult.ReferenceNumber);
                    if (!invoiceSendHistoryResult.IsSuccess)
                    {
                        invoiceSendHistoryResult.HelperErrorExceptionResultInfoCopyto(resultRender);
                        // A failure here is logged as a warning with the copied error message, and
                        // the rows already added are returned.
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultRender.ErrorMessage);
                        return resultRender;
                    }
                    invoiceSendHistoryItem = invoiceSendHistoryResult.Item;
                    // These writes go to the same object held in invoiceSendHistoryItem, and Edit
                    // then saves it.
                    invoiceSendHistoryResult.Item.ResultJson = itemResult.Data?.ToString();
                    invoiceSendHistoryResult.Item.ErrorsJson = resultProcess.Error.JsonHelperSerializeObject();
                    var updateInvoiceSendHistoryResult = instanceService.Edit(invoiceSendHistoryResult.Item);
                    if (!updateInvoiceSendHistoryResult.IsSuccess)
                    {
                        updateInvoiceSendHistoryResult.HelperErrorExceptionResultInfoCopyto(resultRender);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultRender.ErrorMessage);
                        return resultRender;
                    }
                }
                // stitransaction
                using (ISTITransactionService instanceService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                {
                    // The transaction is looked up by the Guid that TryParse yields from the
                    // history's InvoiceStiId text.
                    Guid.TryParse(invoiceSendHistoryItem.InvoiceStiId, out var guidId);
                    var stTransactionResult = instanceService.GetOneById(guidId);
                    if (!stTransactionResult.IsSuccess)
                    {
                        stTransactionResult.HelperErrorExceptionResultInfoCopyto(resultRender);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultRender.ErrorMessage);
                        return resultRender;
                    }
                    stTransactionResult.Item.JsonResult = itemResult.Data?.ToString();
                    // The transaction's result date is stamped with the UTC time of this update,
                    // next to the raw data text.
                    stTransactionResult.Item.ResultDate = DateTime.UtcNow;
                    var updateStTransactionResult = instanceService.Edit(stTransactionResult.Item);
                    if (!updateStTransactionResult.IsSuccess)
                    {
                        updateStTransactionResult.HelperErrorExceptionResultInfoCopyto(resultRender);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultRender.ErrorMessage);
                        return resultRender;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Rows added before the exception stay in the result, next to the exception message.
            resultRender.IsSuccess = false;
            resultRender.ErrorMessage = ex.Message;
        }
        return resultRender;
    }
}
