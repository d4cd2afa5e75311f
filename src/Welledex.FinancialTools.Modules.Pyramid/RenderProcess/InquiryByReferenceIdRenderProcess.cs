/*
 * Asks the tax API for the inquiry results of a set of reference numbers and turns each returned
 * item into a render row, writing each result back to two stored records. RenderRun makes one tax
 * service call for the whole batch. For each item it then parses the item's data through a fresh
 * tax service, appends a row, updates the invoice send history found by the item's reference
 * number, and finally updates the STI transaction whose id that history holds. The history step
 * must run before the transaction step, because the transaction id is read from the history. A
 * failed lookup or edit stops the loop and returns whatever has been gathered so far.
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

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class InquiryByReferenceIdRenderProcess : RenderProcessBase<InquiryByReferenceIdInputRenderModel, InquiryByReferenceIdOutputRenderModel>, IInquiryByReferenceIdRenderProcess
{
    public InquiryByReferenceIdRenderProcess()
    {
    }

    /// <summary>
    /// The returned ListItems holds one row per item reached. For example, if the history lookup
    /// fails on the second of three items, two rows come back, and only the first item has both
    /// stored records updated. A thrown exception is reduced to its message.
    /// </summary>
    public override ErrorExceptionResult<InquiryByReferenceIdOutputRenderModel> RenderRun(InquiryByReferenceIdInputRenderModel model)
    {
        var resultRender = new ErrorExceptionResult<InquiryByReferenceIdOutputRenderModel>();
        try
        {
            var resultCore = new ErrorExceptionResult<InquiryModel>();
            // The batch call runs on an instance that is initialised with the tax URL, memory id
            // and private key from the module's CMS settings. That instance is disposed before the
            // per-item loop begins.
            using (ICoreTaxApiService instanceService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
            {
                FinancialProgramCCModel setting = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;
                instanceService.Init(setting.TaxApiUrl, setting.TaxMemoryId, setting.TaxPrivateKey);
                resultCore = instanceService.InquiryByReferenceId(model.ReferenceNumbers);
                // No rows exist yet at this point, so the copied error info is the entire result.
                if (!resultCore.IsSuccess)
                {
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
                resultRender.ListItems.Add(new InquiryByReferenceIdOutputRenderModel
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
                    // Unlike the batch failure path, this path and the ones below also log the
                    // copied error message as a warning. Rows already added are kept.
                    if (!invoiceSendHistoryResult.IsSuccess)
                    {
                        invoiceSendHistoryResult.HelperErrorExceptionResultInfoCopyto(resultRender);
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
