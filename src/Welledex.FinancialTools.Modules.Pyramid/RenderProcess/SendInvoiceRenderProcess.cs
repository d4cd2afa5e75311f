/*
 * Sends one stored invoice to the tax API and records the outcome. RenderRun first parses the
 * invoice id, loads the matching transaction row and checks that its status allows sending. It
 * then loads the invoice detail, sets up the tax API client from app settings, builds a random hex
 * serial and a tax id, and sends the invoice. Finally it writes the result to the transaction row
 * and adds a send-history record. Each database step gets a fresh service from the container
 * inside its own using block, while resStiTransaction.Item carries state between them. Failures
 * copy error info into the result and return early, mostly after logging a warning.
 */
using System;
using System.Linq;
using MongoDB.Bson;
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.BusinessPerformance.Performances;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Helper;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using System.Text.RegularExpressions;


namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess
{
    /// <summary>
    /// Render step that takes a send request naming an invoice id and type and returns an
    /// error-or-success result; it has no fields, so every call runs on its own locals.
    /// </summary>
    public class SendInvoiceRenderProcess
        : RenderProcessBase<SendInvoiceInputRenderModel, SendInvoiceOutputRenderModel>
            , ISendInvoiceRenderProcess
    {
        public SendInvoiceRenderProcess() : base()
        {
        }

        /// <summary>
        /// Moves through load, validate, send and persist in that order; every early return leaves
        /// the remaining steps unrun, so a failure before the send never touches the API or the
        /// history table.
        /// </summary>
        public override ErrorExceptionResult<SendInvoiceOutputRenderModel> RenderRun(
            SendInvoiceInputRenderModel model)
        {
            var res = new ErrorExceptionResult<SendInvoiceOutputRenderModel>();
            // A null request returns at once with only an error message set.
            if (model == null)
            {
                res.ErrorMessage = "Model Is Empty";
                return res;
            }

            // Declared outside the first using block because the transaction row and invoice
            // detail are still needed after that service is disposed.
            ErrorExceptionResult<STITransaction> resStiTransaction = new ErrorExceptionResult<STITransaction>();
            ErrorExceptionResult<InvoiceDtoModel> invoiceRes = new ErrorExceptionResult<InvoiceDtoModel>();
            using (var serviceSTITransaction = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            {
                // A non-numeric id is reported as EntityNotFound, copied into the result, without
                // querying the service.
                if (!long.TryParse(model.InvoiceId, out var invoiceId))
                {
                    resStiTransaction.IsSuccess = false;
                    resStiTransaction.errorAdd("SendInvoiceRenderProcess",ResultErrorTypeEnum.EntityNotFound);
                    resStiTransaction.HelperErrorExceptionResultInfoCopyto(res);
                    return res;
                }
                // Looks up the transaction row by the numeric invoice id; a failed lookup is
                // logged and returned.
                resStiTransaction = serviceSTITransaction.GetOneByInvoiceId(invoiceId);
                if (!resStiTransaction.IsSuccess)
                {
                    resStiTransaction.HelperErrorExceptionResultInfoCopyto(res);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.
                        SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                    return res;
                }

                // Only two statuses may proceed: NoReference, and ResendInvoice. Any other status
                // is rejected below.
                if (resStiTransaction.Item.Status == (byte)InvoiceStatusEnum.NoReference)
                {
                    // A NoReference row that already holds a result invoice number or result id
                    // from the system is refused, so it is not sent twice; the row is logged as
                    // JSON for diagnosis.
                    if (!string.IsNullOrEmpty(resStiTransaction.Item.ResultInvoiceNo)
                        || !string.IsNullOrEmpty(resStiTransaction.Item.ResultId))
                    {
                        res.IsSuccess = false;
                        res.ErrorMessage = "ردیف دارای مشخصات دریافتی از سامانه می باشد.امکان ارسال تکراری نمی باشد";
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.
                            SaveLogWarn($"{res.ErrorMessage}InvoiceId: {model.InvoiceId} row:{ClientJsonHelper.JsonHelperSerializeObject(resStiTransaction.Item)}");
                        return res;
                    }
                }
                else if (resStiTransaction.Item.Status == (byte)SendStiEnum.ResendInvoice)
                {
                    // ResendInvoice rows go on without further checks; the status is later used to
                    // choose the resend variants of success and error states.
                    res.IsSuccess = true;
                    //ارسال مجدد
                }
                else
                {
                    // Every other status ends the call with an error message and a warning log
                    // that includes the serialized row.
                    res.IsSuccess = false;
                    res.ErrorMessage = "وضعیت ردیف برای ارسال  مورد تایید نمی باشد";
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.
                        SaveLogWarn($"{res.ErrorMessage}InvoiceId: {model.InvoiceId} row:{ClientJsonHelper.JsonHelperSerializeObject(resStiTransaction.Item)}");
                    return res;
                }

                // Loads the full invoice payload; model.Type is parsed with int.Parse, so it must
                // be a numeric string.
                invoiceRes = serviceSTITransaction.GetInvoiceDetailById(invoiceId, int.Parse(model.Type));
                if (!invoiceRes.IsSuccess)
                {
                    // For NotApproved or ServiceNumberIsNull, the row is marked with status 20 and
                    // the detail error is stored in JsonResult before returning; other detail
                    // errors leave the row unchanged.
                    if (invoiceRes.ErrorType is ResultErrorTypeEnum.NotApproved or ResultErrorTypeEnum.ServiceNumberIsNull)
                    {
                        resStiTransaction.Item.Status = 20;
                        resStiTransaction.Item.JsonResult = invoiceRes.ErrorMessage;
                        var editResStiTransaction = serviceSTITransaction.Edit(resStiTransaction.Item);
                        if (!editResStiTransaction.IsSuccess)
                        {
                            editResStiTransaction.HelperErrorExceptionResultInfoCopyto(res);
                            PyramidIocConfig.IocConfig.InstancePerformanceLog.
                                SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                            return res;
                        }
                    }
                    
                    // The detail error is returned whether or not the status edit above ran.
                    invoiceRes.HelperErrorExceptionResultInfoCopyto(res);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.
                        SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                    return res;
                }

                // An empty Inno in the loaded header stops the send with an error.
                if (string.IsNullOrEmpty(invoiceRes.Item.Header.Inno))
                {
                    res.IsSuccess = false;
                    res.ErrorMessage = "Inno خالی است";
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.
                        SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                    return res;
                }
            }

            // Keeps the loaded Inno on the row as InvoiceNo before the header's Inno is replaced
            // by a generated serial further down.
            resStiTransaction.Item.InvoiceNo = invoiceRes.Item.Header.Inno;
            // Filled in during the send and saved after the tax API block, so it collects the send
            // result and the invoice data.
            var resHistory = new InvoiceSendHistory();
            using (var coreTaxApiService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
            {
                // Tax API URL, memory id and private key all come from the shared CMS app
                // settings.
                var financialProgram = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;

                try
                {
                    // Init failures are handled rather than thrown, so a bad token or
                    // configuration is recorded on the row instead of ending the whole call.
                    coreTaxApiService.Init(financialProgram.TaxApiUrl, financialProgram.TaxMemoryId,
                        financialProgram.TaxPrivateKey);
                }
                catch (Exception e)
                {
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.
                        SaveLogInfo($"InvoiceId: {model.InvoiceId} خطا در ایجاد و یا تایید توکن");
                    resStiTransaction.Item.JsonResult = $"خطا در ایجاد و یا تایید توکن :{e.Message}";
                    resStiTransaction.Item.ResultDate = DateTime.UtcNow;
                    // Resend rows move to ResendInvoiceError and all others to status 3; the same
                    // split is used for tax id and send failures below.
                    if (resStiTransaction.Item.Status == (byte)SendStiEnum.ResendInvoice)
                        resStiTransaction.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                    else
                        resStiTransaction.Item.Status = 3;

                    // A new transaction service is taken here because the one from the first block
                    // was already disposed.
                    using (var serviceSTITransaction = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                    {
                        var editResStiTransaction = serviceSTITransaction.Edit(resStiTransaction.Item);
                        // The exception is logged whether or not the edit succeeds; if the edit
                        // fails, its error replaces the token error in the result.
                        PerformanceLogToolsHelper.ErrorToolsHelperSaveLogErrorManually(e, GetType(), "");
                        if (!editResStiTransaction.IsSuccess)
                        {
                            editResStiTransaction.HelperErrorExceptionResultInfoCopyto(res);
                            PyramidIocConfig.IocConfig.InstancePerformanceLog.
                                SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                            return res;
                        }
                    }

                    res.IsSuccess = false;
                    res.ErrorMessage = resStiTransaction.Item.JsonResult;
                    // Raises a flag in shared app memory after a connection failure, so other code
                    // reading AppMemory can see that the tax API connection needs checking.
                    PyramidIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionOrderCheck = true;
                    return res;
                }
                

                // Draws a value from 0 up to 16^10 − 2 (NextInt64 excludes its upper bound of
                // 1099511627775), so it fits in ten hex digits.
                var serialNumber = new Random().NextInt64(0, (long)Math.Pow(16, 10) - 1);
                // Upper-case hex padded to ten characters, for example 255 becomes "FF" and then
                // "00000000FF"; this replaces the header's Inno for the send.
                invoiceRes.Item.Header.Inno = serialNumber.ToString("X").PadLeft(10, '0');
                string inno = invoiceRes.Item.Header.Inno;

                // Throws, rather than returning an error result, if the serial is not exactly ten
                // upper-case hex characters.
                if (!Regex.IsMatch(inno, "^[A-F0-9]{10}$"))
                {
                    throw new Exception($"Invoice Serial Invalid: {inno}");
                }
                // The tax id is built from the invoice date, converted from its Unix timestamp,
                // together with the memory id and the same numeric serial used for Inno.
                var resTaxId = coreTaxApiService.GenerateTaxId(
                    DateTimeHelper.UnixTimestampToDateTime(invoiceRes.Item.Header.Indatim), financialProgram.TaxMemoryId,
                    serialNumber);
                // On failure the tax id error is copied into the result first, so it is what the
                // caller sees unless the row edit also fails.
                if (!resTaxId.IsSuccess)
                {
                    resTaxId.HelperErrorExceptionResultInfoCopyto(res);
                    using (var serviceSTITransaction = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                    {
                        resStiTransaction.Item.JsonResult = $"خطا در ایجاد و یا تایید Tax id :{resTaxId.ErrorMessage}";
                        resStiTransaction.Item.ResultDate = DateTime.UtcNow;
                        if (resStiTransaction.Item.Status == (byte)SendStiEnum.ResendInvoice)
                            resStiTransaction.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                        else
                            resStiTransaction.Item.Status = 3;
                        var editResStiTransaction = serviceSTITransaction.Edit(resStiTransaction.Item);
                        if (!editResStiTransaction.IsSuccess)
                        {
                            editResStiTransaction.HelperErrorExceptionResultInfoCopyto(res);
                            PyramidIocConfig.IocConfig.InstancePerformanceLog.
                                SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                            return res;
                        }
                    }

                    // Returns after recording the failure on the row; no send is attempted and no
                    // history record is written.
                    return res;
                }

                // The generated tax id goes into the header before sending, and both are later
                // copied to the history and the row.
                invoiceRes.Item.Header.Taxid = resTaxId.Item.TaxId;
                // Sends the whole invoice DTO, with its new serial and tax id.
                var resSend = coreTaxApiService.Send(invoiceRes.Item);
                if (resSend.IsSuccess)
                {
                    // Both branches set BatchInvoiceSendSuccessful; only the stored result message
                    // tells a resend apart from a first send.
                    if (resStiTransaction.Item.Status == (byte)SendStiEnum.ResendInvoice)
                    {
                        resStiTransaction.Item.Status = (byte)SendStiEnum.BatchInvoiceSendSuccessful;
                        resStiTransaction.Item.ResultMessage = "ارسال مجدد موفقیت آمیز";
                    }
                    else
                    {
                        resStiTransaction.Item.Status = (byte)SendStiEnum.BatchInvoiceSendSuccessful;
                        resStiTransaction.Item.ResultMessage = "ارسال موفقیت آمیز";
                    }
                }
                else
                {
                    // A failed send copies its error into the result but does not return, so the
                    // response body is still read and the row and history are still saved.
                    resSend.HelperErrorExceptionResultInfoCopyto(res);
                    if (resStiTransaction.Item.Status == (byte)SendStiEnum.ResendInvoice)
                    {
                        resStiTransaction.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                        resStiTransaction.Item.ResultMessage = "بروز خطا در ارسال مجدد";
                    }
                    else
                    {
                        resStiTransaction.Item.Status = 3;
                        resStiTransaction.Item.ResultMessage = "بروز خطا در ارسال ";
                    }
                }

                //موفقیت ارسال
                if (resSend.Item.Response?.Body?.Result != null && resSend.Item.Response.Body.Result.Any())
                {
                    // When the response holds at least one result, only the first one is used: its
                    // Uid and ReferenceNumber go to both the history and the row.
                    CoreIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"success send invoice, response{resSend.Item.Response.Body.Result?.ToString()}");
                    var result = resSend.Item.Response.Body.Result.First();
                    resHistory.Uid = result.Uid;
                    resHistory.ReferenceNumber = result.ReferenceNumber;
                    resHistory.Status = resStiTransaction.Item.Status;
                    resStiTransaction.Item.JsonResult = ClientJsonHelper.JsonHelperSerializeObject(result);
                    resStiTransaction.Item.ResultDate = DateTime.UtcNow;
                    resStiTransaction.Item.ResultId = result.Uid;
                    resStiTransaction.Item.ResultInvoiceNo = result.ReferenceNumber;
                }
                else
                {
                    // With no results, any Errors from the response body are serialized into the
                    // history and the row's JsonResult; a missing body leaves both null.
                    resHistory.Status = resStiTransaction.Item.Status;
                    resHistory.ErrorsJson = resSend.Item.Response?.Body == null
                        ? null
                        : ClientJsonHelper.JsonHelperSerializeObject(resSend.Item.Response.Body.Errors);
                    resStiTransaction.Item.JsonResult = resHistory.ErrorsJson;
                    resStiTransaction.Item.ResultDate = DateTime.UtcNow;
                }

                // First save of the row after the send, storing the status and result fields set
                // above.
                using (var serviceSTITransaction = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                {
                    var editResStiTransaction = serviceSTITransaction.Edit(resStiTransaction.Item);
                    if (!editResStiTransaction.IsSuccess)
                    {
                        editResStiTransaction.HelperErrorExceptionResultInfoCopyto(res);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.
                            SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                        return res;
                    }
                }
            }

            // The history record is added only after the row edit succeeds; a failure here returns
            // after the row has already been saved.
            using (var coreInvoiceHistoryService =
                   PyramidIocConfig.IocConfig.GetInstance<ICoreInvoiceSendHistoryService>())
            {
                // Links the history to the transaction row by its id as a string and to the
                // invoice by InvoiceId.
                resHistory.InvoiceStiId = resStiTransaction.Item.Id.ToString();
                resHistory.InvoiceId = resStiTransaction.Item.InvoiceId;
                // Stores the generated serial, not the original Inno, which the row still holds as
                // InvoiceNo.
                resHistory.InvoiceSerialNumber = invoiceRes.Item.Header.Inno;
                resHistory.Type = resStiTransaction.Item.Type;
                resHistory.ResultJson = resStiTransaction.Item.JsonResult;
                resHistory.TaxId = invoiceRes.Item.Header.Taxid;
                resHistory.IrTaxId = invoiceRes.Item.Header.Irtaxid;
                // Keeps a full JSON copy of the invoice as sent, including the generated serial
                // and tax id.
                resHistory.InvoiceJson = ClientJsonHelper.JsonHelperSerializeObject(invoiceRes.Item);
                var resAddInvoiceSendHistory = coreInvoiceHistoryService.Add(resHistory);
                if (!resAddInvoiceSendHistory.IsSuccess)
                {
                    resAddInvoiceSendHistory.HelperErrorExceptionResultInfoCopyto(res);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.
                        SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                    return res;
                }
            }

            // Second save of the row, adding the tax id and copying the status back from the
            // history record.
            using (var serviceSTITransaction = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            {
                resStiTransaction.Item.TaxId = invoiceRes.Item.Header.Taxid;
                resStiTransaction.Item.Status = resHistory.Status;
                // If the response carried errors, their JSON replaces the result message set
                // during the send; otherwise the message stays as it was.
                resStiTransaction.Item.ResultMessage = string.IsNullOrEmpty(resHistory.ErrorsJson)?
                    resStiTransaction.Item.ResultMessage: resHistory.ErrorsJson;
                
                var editResStiTransaction = serviceSTITransaction.Edit(resStiTransaction.Item);
                if (!editResStiTransaction.IsSuccess)
                {
                    editResStiTransaction.HelperErrorExceptionResultInfoCopyto(res);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.
                        SaveLogWarn($"InvoiceId: {model.InvoiceId} {res.ErrorMessage}");
                    return res;
                }
            }

            // A successful run returns whatever success flag and messages were set earlier in the
            // flow.
            return res;
        }
    }
}
