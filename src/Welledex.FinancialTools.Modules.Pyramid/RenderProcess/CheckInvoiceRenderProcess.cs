/*
 * Re-checks one already-submitted invoice with the tax service and stores the outcome. It parses
 * the invoice id, loads the stored transaction, and stops with status NoReference if the
 * transaction has neither a reference number nor a uid. Otherwise it initialises the tax client,
 * asks for the invoice by reference number or uid, and maps the answer onto an invoice status. It
 * then saves the transaction and adds a send-history record. Each failure path logs a warning and
 * returns early, and some of them save a status first.
 */
using System;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.BusinessInterface.Models;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using System.Linq;
using PerformanceTools = Welledex.FinancialTools.BusinessPerformance.Performances.PerformanceLogToolsHelper;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class CheckInvoiceRenderProcess : RenderProcessBase<CheckInvoiceInputRenderModel, CheckInvoiceOutputRenderModel>, CoreInterface.Interfaces.ICheckInvoiceRenderProcess
{
    public CheckInvoiceRenderProcess()
    {

    }

    /// <summary>
    /// check invoice
    /// </summary>
    public override ErrorExceptionResult<CheckInvoiceOutputRenderModel> RenderRun(
        CheckInvoiceInputRenderModel model)
    {
        var result = new ErrorExceptionResult<CheckInvoiceOutputRenderModel>();
        STITransaction invoice = null;

        #region check invoice id
        long invoiceId = 0;
        // A non-numeric id such as "12a" fails here before any database or tax call.
        if(!long.TryParse(model.InvoiceId, out invoiceId))
        {
            result.IsSuccess = false;
            result.errorAdd(nameof(CheckInvoiceRenderProcess), ResultErrorTypeEnum.ProcessGetFromDbFailedTryAgainLater);
            result.HelperErrorExceptionResultInfoCopyto(result);
            return result;
        }
        #endregion
        #region get invoice data
        using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<PyramidInterface.Interfaces.ISTITransactionService>())
        {
            // The lookup uses the parsed number, while log lines quote the original string.
            var invoiceRes = stiTransactionService.GetOneByInvoiceId(invoiceId);
            if (!invoiceRes.IsSuccess)
            {
                invoiceRes.HelperErrorExceptionResultInfoCopyto(result);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: " + model.InvoiceId + " " + result.ErrorMessage);
                return result;
            }
            invoice = invoiceRes.Item;
            // An inquiry needs one of the two keys, so an invoice without both cannot be checked.
            if (string.IsNullOrEmpty(invoice.ResultInvoiceNo) && string.IsNullOrEmpty(invoice.ResultId))
            {
                result.IsSuccess = false;
                result.ErrorMessage = "This Invoice Don't have reference number or uid.";
                // The NoReference status is saved on a separate service instance. The result stays
                // failed even when that save succeeds.
                invoice.Status = (byte)InvoiceStatusEnum.NoReference;
                using (var stiTransactionService2 = PyramidIocConfig.IocConfig.GetInstance<PyramidInterface.Interfaces.ISTITransactionService>())
                {
                    var repEdit = stiTransactionService2.Edit(invoice);
                    if (!repEdit.IsSuccess)
                    {
                        repEdit.HelperErrorExceptionResultInfoCopyto(result);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: " + model.InvoiceId + " " + result.ErrorMessage);
                    }
                }
                return result;
            }
        }
        #endregion
        #region init Tokens tax auth
        InquiryObjectResultModel taxApiResult = null;
        ErrorExceptionResult<InquiryModel> taxApiInquiryRes = null;
        var taxApiService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>();
        var taxApiSettings = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;

        // The finally block disposes the tax client on every exit from this block, early returns
        // included.
        try
        {
            #region init and complete tokens auth
            try
            {
                // Sets up the client with the configured URL, memory id and private key. Any
                // exception here counts as a token creation or approval failure.
                taxApiService.Init(taxApiSettings.TaxApiUrl, taxApiSettings.TaxMemoryId, taxApiSettings.TaxPrivateKey);
            }
            catch (Exception ex)
            {
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo(
                    "InvoiceId: " + model.InvoiceId + " خطا در ایجاد و یا تایید توکن");
                // Marks the invoice for resending. If saving that status fails, the save error is
                // returned and the exception is not logged.
                invoice.Status = (byte)InvoiceStatusEnum.MustResent;
                using (var stiTransactionService2 = PyramidIocConfig.IocConfig.GetInstance<PyramidInterface.Interfaces.ISTITransactionService>())
                {
                    var repEdit = stiTransactionService2.Edit(invoice);
                    if (!repEdit.IsSuccess)
                    {
                        repEdit.HelperErrorExceptionResultInfoCopyto(result);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: " + model.InvoiceId + " " + result.ErrorMessage);
                        return result;
                    }
                    PerformanceTools.ErrorToolsHelperSaveLogErrorManually(ex, GetType());
                }

                // Raises a shared flag in application memory for the tax API connection, then
                // reports the exception message.
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionOrderCheck = true;
                result.IsSuccess = false;
                result.ErrorMessage = $"خطا در ایجاد و یا تایید توکن :{ex.Message}";
                return result;
            }
            #endregion
            #region get invoice from tax
            // The reference number is used when present; otherwise the uid is used, which the
            // earlier check guarantees is set.
            if (string.IsNullOrEmpty(invoice.ResultInvoiceNo))
            {
                taxApiInquiryRes = taxApiService.InquiryByUid(invoice.ResultId, taxApiSettings.TaxMemoryId);
                // The uid lookup returns a single Item, so it is appended to ListItems to keep the
                // same shape as the reference lookup, whose first list entry is read below.
                taxApiInquiryRes.ListItems.Add(taxApiInquiryRes.Item);
            }
            else
                taxApiInquiryRes = taxApiService.InquiryByReferenceId(new()
            { invoice.ResultInvoiceNo! });
            // A failed inquiry saves status MustResent with the error text as JsonResult and a UTC
            // result date, then sets the same connection flag as a token failure.
            if (!taxApiInquiryRes.IsSuccess)
            {
                taxApiInquiryRes.HelperErrorExceptionResultInfoCopyto(result);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: " + model.InvoiceId + " " + result.ErrorMessage);
                invoice.Status = (byte)InvoiceStatusEnum.MustResent;
                invoice.ResultMessage = "ارسال و خطا در تایید ";
                invoice.JsonResult = taxApiInquiryRes.ErrorMessage;
                invoice.ResultDate = DateTime.UtcNow;
                using (var stiTransactionService2 = PyramidIocConfig.IocConfig.GetInstance<PyramidInterface.Interfaces.ISTITransactionService>())
                {
                    var repEdit = stiTransactionService2.Edit(invoice);
                    if (!repEdit.IsSuccess)
                    {
                        repEdit.HelperErrorExceptionResultInfoCopyto(result);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: " + model.InvoiceId + " " + result.ErrorMessage);
                        return result;
                    }
                }
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionOrderCheck = true;
                return result;
            }
            // Only the first inquiry entry is interpreted: its packet type, status and data text
            // decide success, errors and warnings.
            taxApiResult = taxApiService.ProcessTaxApiInquiryData(taxApiInquiryRes.ListItems[0]?.PacketType, taxApiInquiryRes.ListItems[0]?.Status,
                taxApiInquiryRes.ListItems[0]?.Data?.ToString());
            result.Item.Success = taxApiResult.Success;
            result.Item.Errors = taxApiResult.Error;
            result.Item.Warnings = taxApiResult.Warning;
            // Success sets status Sent and stores the serialized interpretation.
            if (result.Item.Success)
            {
                invoice.Status = (byte)InvoiceStatusEnum.Sent;
                invoice.ResultMessage = "ارسال و تایید ارسال موفقیت آمیز";
                invoice.JsonResult = taxApiResult.JsonHelperSerializeObject();
                invoice.ResultDate = DateTime.UtcNow;
            }
            else
            {
                // The error codes are tested in a fixed order and the first match wins. Code "0"
                // gives UndoReference, "400" gives MustResent, "NOT_FOUND" gives NotFound, and
                // anything else, including no error list, gives SentAndVerificationFailed. For
                // example, errors with codes "400" and "0" give UndoReference.
                if (result.Item.Errors != null && result.Item.Errors.Any(x => x.code == "0"))
                {
                    invoice.Status = (byte)InvoiceStatusEnum.UndoReference;
                }
                else if (result.Item.Errors != null && result.Item.Errors.Any(x => x.code == "400"))
                {
                    invoice.Status = (byte)InvoiceStatusEnum.MustResent;
                }
                else if (result.Item.Errors != null && result.Item.Errors.Any(x => x.code == "NOT_FOUND"))
                {
                    invoice.Status = (byte)InvoiceStatusEnum.NotFound;
                }
                else
                {
                    invoice.Status = (byte)InvoiceStatusEnum.SentAndVerificationFailed;
                }
                invoice.ResultMessage = "ارسال و خطا در تایید ";
                invoice.JsonResult = taxApiResult.JsonHelperSerializeObject();
                invoice.ResultDate = DateTime.UtcNow;
            }
            #endregion
        }
        finally
        {
            taxApiService.Dispose();
        }
        #endregion
        // The status chosen above is saved only here, after the tax client has been disposed. A
        // failed save returns before any history is written.
        using (var stiTransactionService2 = PyramidIocConfig.IocConfig.GetInstance<PyramidInterface.Interfaces.ISTITransactionService>())
        {
            var repEdit = stiTransactionService2.Edit(invoice);
            if (!repEdit.IsSuccess)
            {
                repEdit.HelperErrorExceptionResultInfoCopyto(result);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: " + model.InvoiceId + " " + result.ErrorMessage);
                return result;
            }
        }
        #region Save History
        // Each completed check adds one history row with the raw inquiry data, the serialized
        // errors and the final status.
        using var invoiceSendHistoryService = PyramidIocConfig.IocConfig.GetInstance<Core.Interfaces.ICoreInvoiceSendHistoryService>();
        var repHistoryAdd = invoiceSendHistoryService.Add(new ()
        {
            InvoiceId = invoiceId,
            ResultJson = taxApiInquiryRes.ListItems[0]?.Data?.ToString(),
            ErrorsJson = taxApiResult.Error.JsonHelperSerializeObject(),
            Status = invoice.Status
        });
        // If the history row cannot be added, its error info is copied onto the result, even
        // though the invoice status is already saved.
        if (!repHistoryAdd.IsSuccess)
        {
            repHistoryAdd.HelperErrorExceptionResultInfoCopyto(result);
            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: " + model.InvoiceId + " " + result.ErrorMessage);
            return result;
        }
        #endregion
        // Result success mirrors the tax service verdict copied earlier, not whether the invoice
        // was saved.
        return result;
    }
}
