/*
 * Submits one invoice to the tax API as an invalidation and records the outcome. The STI
 * transaction and the invoice detail are loaded by the parsed invoice id, and the header is
 * adjusted. The tax API client is then initialised, a random serial and a generated tax id are put
 * on the header, and the invoice is sent. The same transaction entity is edited and saved several
 * times along the way, with its status chosen by whether it was in ResendInvoice state. A
 * send-history row is then added, and the transaction is saved once more with the history's
 * status.
 */
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.BusinessInterface.Models;
using Welledex.FinancialTools.BusinessPerformance.Performances;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Helper;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public  class SendInvalidationInvoicesRenderProcess : RenderProcessBase<SendInvoiceInputRenderModel, SendInvoiceOutputRenderModel>, ISendInvalidationInvoicesRenderProcess
{
    /// <summary>
    /// InvoiceId must parse as a long and Type as an int; a non-numeric Type makes int.Parse throw,
    /// which this method does not catch.
    /// </summary>
    public override ErrorExceptionResult<SendInvoiceOutputRenderModel> RenderRun(SendInvoiceInputRenderModel model)
    {
        var res = new ErrorExceptionResult<SendInvoiceOutputRenderModel>();
        if (model == null)
        {
            res.ErrorMessage = "Model Is Empty";
            return res;
        }

        var stiTransactionResult = new ErrorExceptionResult<STITransaction>();
        var invoiceDtoModelResult = new ErrorExceptionResult<InvoiceDtoModel>();
        // resHistory is filled in stages: Uid, reference number and status or errors after the
        // send, then the remaining fields just before it is stored.
        var resHistory = new InvoiceSendHistory();
        using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
        {
            // An id such as "12a" fails the parse and returns InvoiceIdIsWrong before the service
            // is queried.
            if (!long.TryParse(model.InvoiceId, out var id))
            {
                stiTransactionResult.IsSuccess = false;
                stiTransactionResult.errorAdd("SendInvalidationInvoicesRenderProcess",ResultErrorTypeEnum.InvoiceIdIsWrong);
                stiTransactionResult.HelperErrorExceptionResultInfoCopyto(res);
                return res;
            }
            stiTransactionResult = stiTransactionService.GetOneByInvoiceId(id);
            if (!stiTransactionResult.IsSuccess)
            {
                stiTransactionResult.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                return res;
            }
            invoiceDtoModelResult = stiTransactionService.GetInvoiceDetailById(id, int.Parse(model.Type));
            if (!invoiceDtoModelResult.IsSuccess)
            {
                //در صورتی که خطا نال بودن مقدار آیتم شماره شبا باشد
                if (invoiceDtoModelResult.ErrorType == ResultErrorTypeEnum.ShabaNumberIsWrong|| invoiceDtoModelResult.ErrorType == ResultErrorTypeEnum.TransactionIdIsWrong)
                {
                    stiTransactionResult.Item.Status = (byte)SendStiEnum.ErrorInSendInvalidationInvoices;
                    stiTransactionResult.Item.JsonResult = invoiceDtoModelResult.ErrorMessage;
                    var editResult = stiTransactionService.Edit(stiTransactionResult.Item);
                    if (!editResult.IsSuccess)
                    {
                        editResult.HelperErrorExceptionResultInfoCopyto(res);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                        return res;
                    }
                }
                invoiceDtoModelResult.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                return res;
            }
        }
       


        // Ins is fixed at 3 for every invoice sent through this method.
        invoiceDtoModelResult.Item.Header.Ins = 3;
        // A caller-supplied Taxid goes on the header only when it is non-empty; before the send,
        // the header Taxid is replaced by the generated tax id.
        if(!string.IsNullOrEmpty( model.Taxid))
        {
            invoiceDtoModelResult.Item.Header.Taxid = model.Taxid;
        }

       


        // The tax API client comes from the core container, while the transaction services come
        // from the Pyramid container; the URL, memory id and private key are read from the
        // financial program settings.
        using (var taxApiService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
        {
            var financialProgram = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;

            try
            {
                // If Init throws, the transaction is saved with the exception message in
                // JsonResult. Its status becomes ResendInvoiceError when it was ResendInvoice,
                // otherwise Error. The exception is then passed to
                // ErrorToolsHelperSaveLogErrorManually. Only when the save succeeds is the shared
                // ActionTaxApiConnectionOrderCheck flag in application memory set before
                // returning.
                taxApiService.Init(financialProgram.TaxApiUrl, financialProgram.TaxMemoryId, financialProgram.TaxPrivateKey);
            }
            catch (Exception ex)
            {
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo("InvoiceId: "+model.InvoiceId+" خطا در ایجاد و یا تایید توکن");
                stiTransactionResult.Item.JsonResult = $"خطا در ایجاد و یا تایید توکن :{ex.Message}";
                stiTransactionResult.Item.ResultDate = DateTime.UtcNow;
                if (stiTransactionResult.Item.Status == (byte)SendStiEnum.ResendInvoice)
                {
                    stiTransactionResult.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                }
                else
                {
                    stiTransactionResult.Item.Status = (byte)SendStiEnum.Error;
                }

                using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                {
                    var editResult = stiTransactionService.Edit(stiTransactionResult.Item);
                    ex.ErrorToolsHelperSaveLogErrorManually(GetType());
                    if (!editResult.IsSuccess)
                    {
                        editResult.HelperErrorExceptionResultInfoCopyto(res);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                        return res;
                    }
                }

                // res carries the same message that was written to JsonResult.
                res.IsSuccess = false;
                res.ErrorMessage = stiTransactionResult.Item.JsonResult;
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionOrderCheck = true;
                return res;
            
            }

            var random = new Random();

            // NextInt64 excludes the upper bound, so inno lies in 100000000..999999998, which is 7
            // or 8 hex digits; padding to 10 gives, for example, 100000000 -> "0005F5E100". The
            // header stores this hex text, while GenerateTaxId receives the decimal number.
            var inno = random.NextInt64(100000000,999999999);
            invoiceDtoModelResult.Item.Header.Inno = inno.ToString("X").PadLeft(10, '0');


            // GenerateTaxId is given the invoice date converted from the header's Unix timestamp
            // Indatim, the memory id and the decimal serial.
            var taxIdResult = taxApiService.GenerateTaxId(DateTimeHelper.UnixTimestampToDateTime(invoiceDtoModelResult.Item.Header.Indatim),
                financialProgram.TaxMemoryId,inno);
            // A tax id failure follows the same ResendInvoice/Error status rule as an Init failure
            // and saves the message in JsonResult. res keeps the tax id error unless that save
            // fails, in which case the save error is copied in and returned.
            if (!taxIdResult.IsSuccess)
            {
                taxIdResult.HelperErrorExceptionResultInfoCopyto(res);
                using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                {
                    stiTransactionResult.Item.JsonResult = $"خطا در ایجاد و یا تایید Tax id :{taxIdResult.ErrorMessage}";
                    stiTransactionResult.Item.ResultDate = DateTime.UtcNow;
                    if (stiTransactionResult.Item.Status == (byte)SendStiEnum.ResendInvoice)
                    {
                        stiTransactionResult.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                    }
                    else
                    {
                        stiTransactionResult.Item.Status = (byte)SendStiEnum.Error;
                    }
                    var editResult = stiTransactionService.Edit(stiTransactionResult.Item);
                    if (!editResult.IsSuccess)
                    {
                        editResult.HelperErrorExceptionResultInfoCopyto(res);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                        return res;
                    }
                }

                return res;
            }
            invoiceDtoModelResult.Item.Header.Taxid = taxIdResult.Item.TaxId;

            var resSend = taxApiService.Send(invoiceDtoModelResult.Item);
            // Both success branches set BatchInvoiceSendSuccessful and differ only in
            // ResultMessage. On failure the status becomes ResendInvoiceError when it was
            // ResendInvoice, otherwise Error, and the send error is copied into res.
            if (resSend.IsSuccess)
            {
                if (stiTransactionResult.Item.Status == (byte)SendStiEnum.ResendInvoice)
                {
                    stiTransactionResult.Item.Status = (byte)SendStiEnum.BatchInvoiceSendSuccessful;
                    stiTransactionResult.Item.ResultMessage = "ارسال مجدد موفقیت آمیز";
                }
                else
                {
                    stiTransactionResult.Item.Status = (byte)SendStiEnum.BatchInvoiceSendSuccessful;
                    stiTransactionResult.Item.ResultMessage = "ارسال موفقیت آمیز";
                }
            }
            else
            {
                resSend.HelperErrorExceptionResultInfoCopyto(res);
                if (stiTransactionResult.Item.Status == (byte)SendStiEnum.ResendInvoice)
                {
                    stiTransactionResult.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                    stiTransactionResult.Item.ResultMessage = "بروز خطا در ارسال مجدد";
                }
                else
                {
                    stiTransactionResult.Item.Status = (byte)SendStiEnum.Error;
                    stiTransactionResult.Item.ResultMessage = "بروز خطا در ارسال ";
                }
            }

            // When the response body holds any results, only the first is used: its Uid and
            // ReferenceNumber go to both the history row and the transaction, and it is serialized
            // into JsonResult. Otherwise the body's Errors are serialized, or null when there is
            // no body, and that value is written to both ErrorsJson and JsonResult.
            if (resSend.Item.Response?.Body?.Result != null && resSend.Item.Response.Body.Result.Any())
            {
                CoreIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"success send invoice, response{resSend.Item.Response.Body.Result?.ToString()}");
                var result = resSend.Item.Response.Body.Result.First();
                resHistory.Uid = result.Uid;
                resHistory.ReferenceNumber = result.ReferenceNumber;
                resHistory.Status = stiTransactionResult.Item.Status;
                stiTransactionResult.Item.JsonResult = ClientJsonHelper.JsonHelperSerializeObject(result);
                stiTransactionResult.Item.ResultDate = DateTime.UtcNow;
                stiTransactionResult.Item.ResultId = result.Uid;
                stiTransactionResult.Item.ResultInvoiceNo = result.ReferenceNumber;
            }
            else
            {
                resHistory.Status = stiTransactionResult.Item.Status;
                resHistory.ErrorsJson = resSend.Item.Response?.Body == null ? null : ClientJsonHelper.JsonHelperSerializeObject( resSend.Item.Response.Body.Errors);
                stiTransactionResult.Item.JsonResult = resHistory.ErrorsJson;
                stiTransactionResult.Item.ResultDate = DateTime.UtcNow;
            }

            // The transaction is saved here with the send outcome before the history row is
            // written, so a later history failure still leaves this state stored.
            using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            {
                var editResult = stiTransactionService.Edit(stiTransactionResult.Item);
                if (!editResult.IsSuccess)
                {
                    editResult.HelperErrorExceptionResultInfoCopyto(res);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                    return res;
                }
            }

            

        }


        using (var coreInvoiceSendHistoryService =
               PyramidIocConfig.IocConfig.GetInstance<ICoreInvoiceSendHistoryService>())
        {
            // InvoiceSerialNumber is the padded hex Inno, and TaxId is the generated tax id now on
            // the header.
            resHistory.InvoiceStiId = stiTransactionResult.Item.Id.ToString();
            resHistory.InvoiceId = stiTransactionResult.Item.InvoiceId;
            resHistory.InvoiceSerialNumber = invoiceDtoModelResult.Item.Header.Inno;
            resHistory.Type = stiTransactionResult.Item.Type;
            resHistory.ResultJson = stiTransactionResult.Item.JsonResult;
            resHistory.TaxId = invoiceDtoModelResult.Item.Header.Taxid;
            resHistory.IrTaxId = invoiceDtoModelResult.Item.Header.Irtaxid;
            resHistory.InvoiceJson = ClientJsonHelper.JsonHelperSerializeObject(invoiceDtoModelResult.Item);

            var addResult = coreInvoiceSendHistoryService.Add(resHistory);
            if (!addResult.IsSuccess)
            {
                addResult.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                return res;
            }
        }


        // A final save copies the tax id and the history status onto the transaction and replaces
        // ResultMessage with ErrorsJson when that is non-empty.
        using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
        {
            stiTransactionResult.Item.TaxId  = invoiceDtoModelResult.Item.Header.Taxid;
            stiTransactionResult.Item.Status = resHistory.Status;
            stiTransactionResult.Item.ResultMessage = string.IsNullOrEmpty(resHistory.ErrorsJson) ? stiTransactionResult.Item.ResultMessage : resHistory.ErrorsJson;
            var editResult = stiTransactionService.Edit(stiTransactionResult.Item);
            // A failed final save is logged and copied into res but, unlike the earlier saves,
            // does not return early, since nothing follows it.
            if (!editResult.IsSuccess)
            {
                editResult.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
            }
        }

        
















        // res.Item is never assigned in this method, so callers get res without an Item, carrying
        // any error info copied in above.
        return res;
    }
}
