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
    public override ErrorExceptionResult<SendInvoiceOutputRenderModel> RenderRun(SendInvoiceInputRenderModel model)
    {
        var res = new ErrorExceptionResult<SendInvoiceOutputRenderModel>();
        if (model == null)
        {
            res.ErrorMessage = "Model Is Empty";
            return res;
        }

        var sTiTransactionResult = new ErrorExceptionResult<STITransaction>();
        var invoiceDtoModelResult = new ErrorExceptionResult<InvoiceDtoModel>();
        var transactionInvoice = new InvoiceSendHistory();
        using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
        {
            if (!long.TryParse(model.InvoiceId, out var id))
            {
                sTiTransactionResult.IsSuccess = false;
                sTiTransactionResult.errorAdd("SendInvalidationInvoicesRenderProcess",ResultErrorTypeEnum.InvoiceIdIsWrong);
                sTiTransactionResult.HelperErrorExceptionResultInfoCopyto(res);
                return res;
            }
            sTiTransactionResult = stiTransactionService.GetOneByInvoiceId(id);
            if (!sTiTransactionResult.IsSuccess)
            {
                sTiTransactionResult.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                return res;
            }
            invoiceDtoModelResult = stiTransactionService.GetInvoiceDetailById(id, int.Parse(model.Type));
            if (!invoiceDtoModelResult.IsSuccess)
            {
                //در صورتی که خطا نال بودن مقدار آیتم شماره شبا باشد
                if (invoiceDtoModelResult.ErrorType == ResultErrorTypeEnum.ShabaNumberIsWrong|| invoiceDtoModelResult.ErrorType == ResultErrorTypeEnum.TransactionIdIsWrong)
                {
                    sTiTransactionResult.Item.Status = (byte)SendStiEnum.ErrorInSendInvalidationInvoices;
                    sTiTransactionResult.Item.JsonResult = invoiceDtoModelResult.ErrorMessage;
                    var x = stiTransactionService.Edit(sTiTransactionResult.Item);
                    if (!x.IsSuccess)
                    {
                        x.HelperErrorExceptionResultInfoCopyto(res);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                        return res;
                    }
                }
                invoiceDtoModelResult.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                return res;
            }
        }
       


        invoiceDtoModelResult.Item.Header.Ins = 3;
        if(!string.IsNullOrEmpty( model.Taxid))
        {
            invoiceDtoModelResult.Item.Header.Taxid = model.Taxid;
        }

       


        using (var taxApiService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
        {
            var fp = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;

            try
            {
                taxApiService.Init(fp.TaxApiUrl, fp.TaxMemoryId, fp.TaxPrivateKey);
            }
            catch (Exception ex)
            {
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo("InvoiceId: "+model.InvoiceId+" خطا در ایجاد و یا تایید توکن");
                sTiTransactionResult.Item.JsonResult = $"خطا در ایجاد و یا تایید توکن :{ex.Message}";
                sTiTransactionResult.Item.ResultDate = DateTime.UtcNow;
                if (sTiTransactionResult.Item.Status == (byte)SendStiEnum.ResendInvoice)
                {
                    sTiTransactionResult.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                }
                else
                {
                    sTiTransactionResult.Item.Status = (byte)SendStiEnum.Error;
                }

                using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                {
                    var x = stiTransactionService.Edit(sTiTransactionResult.Item);
                    ex.ErrorToolsHelperSaveLogErrorManually(GetType());
                    if (!x.IsSuccess)
                    {
                        x.HelperErrorExceptionResultInfoCopyto(res);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                        return res;
                    }
                }

                res.IsSuccess = false;
                res.ErrorMessage = sTiTransactionResult.Item.JsonResult;
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionOrderCheck = true;
                return res;
            
            }

            var random = new Random();

            var inno = random.NextInt64(100000000,999999999);
            invoiceDtoModelResult.Item.Header.Inno = inno.ToString("X").PadLeft(10, '0');


            var taxIdResult = taxApiService.GenerateTaxId(DateTimeHelper.UnixTimestampToDateTime(invoiceDtoModelResult.Item.Header.Indatim),
                fp.TaxMemoryId,inno);
            if (!taxIdResult.IsSuccess)
            {
                taxIdResult.HelperErrorExceptionResultInfoCopyto(res);
                using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                {
                    sTiTransactionResult.Item.JsonResult = $"خطا در ایجاد و یا تایید Tax id :{taxIdResult.ErrorMessage}";
                    sTiTransactionResult.Item.ResultDate = DateTime.UtcNow;
                    if (sTiTransactionResult.Item.Status == (byte)SendStiEnum.ResendInvoice)
                    {
                        sTiTransactionResult.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                    }
                    else
                    {
                        sTiTransactionResult.Item.Status = (byte)SendStiEnum.Error;
                    }
                    var x = stiTransactionService.Edit(sTiTransactionResult.Item);
                    if (!x.IsSuccess)
                    {
                        x.HelperErrorExceptionResultInfoCopyto(res);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                        return res;
                    }
                }

                return res;
            }
            invoiceDtoModelResult.Item.Header.Taxid = taxIdResult.Item.TaxId;

            var sendTaxApiServiceStatus = taxApiService.Send(invoiceDtoModelResult.Item);
            if (sendTaxApiServiceStatus.IsSuccess)
            {
                if (sTiTransactionResult.Item.Status == (byte)SendStiEnum.ResendInvoice)
                {
                    sTiTransactionResult.Item.Status = (byte)SendStiEnum.BatchInvoiceSendSuccessful;
                    sTiTransactionResult.Item.ResultMessage = "ارسال مجدد موفقیت آمیز";
                }
                else
                {
                    sTiTransactionResult.Item.Status = (byte)SendStiEnum.BatchInvoiceSendSuccessful;
                    sTiTransactionResult.Item.ResultMessage = "ارسال موفقیت آمیز";
                }
            }
            else
            {
                sendTaxApiServiceStatus.HelperErrorExceptionResultInfoCopyto(res);
                if (sTiTransactionResult.Item.Status == (byte)SendStiEnum.ResendInvoice)
                {
                    sTiTransactionResult.Item.Status = (byte)SendStiEnum.ResendInvoiceError;
                    sTiTransactionResult.Item.ResultMessage = "بروز خطا در ارسال مجدد";
                }
                else
                {
                    sTiTransactionResult.Item.Status = (byte)SendStiEnum.Error;
                    sTiTransactionResult.Item.ResultMessage = "بروز خطا در ارسال ";
                }
            }

            if (sendTaxApiServiceStatus.Item.Response?.Body?.Result != null && sendTaxApiServiceStatus.Item.Response.Body.Result.Any())
            {
                CoreIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"success send invoice, response{sendTaxApiServiceStatus.Item.Response.Body.Result?.ToString()}");
                var resultJson = sendTaxApiServiceStatus.Item.Response.Body.Result.First();
                transactionInvoice.Uid = resultJson.Uid;
                transactionInvoice.ReferenceNumber = resultJson.ReferenceNumber;
                transactionInvoice.Status = sTiTransactionResult.Item.Status;
                sTiTransactionResult.Item.JsonResult = ClientJsonHelper.JsonHelperSerializeObject(resultJson);
                sTiTransactionResult.Item.ResultDate = DateTime.UtcNow;
                sTiTransactionResult.Item.ResultId = resultJson.Uid;
                sTiTransactionResult.Item.ResultInvoiceNo = resultJson.ReferenceNumber;
            }
            else
            {
                transactionInvoice.Status = sTiTransactionResult.Item.Status;
                transactionInvoice.ErrorsJson = sendTaxApiServiceStatus.Item.Response?.Body == null ? null : ClientJsonHelper.JsonHelperSerializeObject( sendTaxApiServiceStatus.Item.Response.Body.Errors);
                sTiTransactionResult.Item.JsonResult = transactionInvoice.ErrorsJson;
                sTiTransactionResult.Item.ResultDate = DateTime.UtcNow;
            }

            using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            {
                var x = stiTransactionService.Edit(sTiTransactionResult.Item);
                if (!x.IsSuccess)
                {
                    x.HelperErrorExceptionResultInfoCopyto(res);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                    return res;
                }
            }

            

        }


        using (var coreInvoiceSendHistoryService =
               PyramidIocConfig.IocConfig.GetInstance<ICoreInvoiceSendHistoryService>())
        {
            transactionInvoice.InvoiceStiId = sTiTransactionResult.Item.Id.ToString();
            transactionInvoice.InvoiceId = sTiTransactionResult.Item.InvoiceId;
            transactionInvoice.InvoiceSerialNumber = invoiceDtoModelResult.Item.Header.Inno;
            transactionInvoice.Type = (int)sTiTransactionResult.Item.Type;
            transactionInvoice.ResultJson = sTiTransactionResult.Item.JsonResult;
            transactionInvoice.TaxId = invoiceDtoModelResult.Item.Header.Taxid;
            transactionInvoice.IrTaxId = invoiceDtoModelResult.Item.Header.Irtaxid;
            transactionInvoice.InvoiceJson = ClientJsonHelper.JsonHelperSerializeObject(invoiceDtoModelResult.Item);

            var addResult = coreInvoiceSendHistoryService.Add(transactionInvoice);
            if (!addResult.IsSuccess)
            {
                addResult.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
                return res;
            }
        }


        using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
        {
            sTiTransactionResult.Item.TaxId  = invoiceDtoModelResult.Item.Header.Taxid;
            sTiTransactionResult.Item.Status = transactionInvoice.Status;
            sTiTransactionResult.Item.ResultMessage = string.IsNullOrEmpty(transactionInvoice.ErrorsJson) ? "ارسال موفقیت آمیز" : transactionInvoice.ErrorsJson;
            var x = stiTransactionService.Edit(sTiTransactionResult.Item);
            if (!x.IsSuccess)
            {
                x.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn("InvoiceId: "+model.InvoiceId+" "+res.ErrorMessage);
            }
        }

        
















        return res;
    }
}
