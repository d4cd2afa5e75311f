using MongoDB.Bson;
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.BusinessInterface.Models;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.Core.Poco;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.PacketDtos;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Enums;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Microsoft.Extensions.DependencyInjection;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess
{
    /// <summary>
    /// Inquires the tax API for all results at one point in time and returns one row per result.
    /// Each result is also copied onto its send-history record and its STI transaction.
    /// </summary>
    public class InquiryByTimeRenderProcess : RenderProcessBase<InquiryByTimeInputRenderModel, InquiryByTimeOutputRenderModel>, IInquiryByTimeRenderProcess
    {
        #region فیلدها

        private readonly ITaxApis _api;

        #endregion فیلدها

        #region متد سازنده

        /// <summary>
        /// The shared TaxApiService instance is re-initialised on every construction. With a
        /// TaxApiUrl set, that URL is passed; otherwise Init is called without a URL argument and
        /// the address is left to the library.
        /// </summary>
        public InquiryByTimeRenderProcess()
        {
            //بسته به اینکه فاکتور پیش نویس را ارسال کرده باشیم یا اصلی
            if (!string.IsNullOrEmpty(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl))
            {
                //فاکتور اصلی
                TaxApiService.Instance.Init(
                    PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
                    new SignatoryConfig(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey),
                    new NormalProperties(ClientType.Pyramid),
                    PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                        .TaxApiUrl);
            }
            else
            {
                //فاکتور پیش نویس
                TaxApiService.Instance.Init(
                    PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
                    new SignatoryConfig(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey),
                    new NormalProperties(ClientType.Pyramid));
            }

            // Taken after Init so it refers to the APIs configured above.
            _api = TaxApiService.Instance.TaxApis;
        }

        #endregion متد سازنده

        #region پیاده سازی متدهای واسط آی

        /// <summary>
        /// Processing stops at the first failing lookup or edit and returns what has been gathered
        /// so far, together with that error.
        /// </summary>
        public override ErrorExceptionResult<InquiryByTimeOutputRenderModel> RenderRun(
            InquiryByTimeInputRenderModel model)
        {
            var resultObj = new ErrorExceptionResult<InquiryByTimeOutputRenderModel>();

            #region محاسبه اطلاعات گزارش

            try
            {
                var inquiryResultInfo = new ErrorExceptionResult<InquiryModel>();

                //تطبیق فاکتور استعلام شده
                #region ارتباط با مودیان

                using (var taxApiServices = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
                {
                    //تنظیم اتصال به مودیان
                    var financialProgram = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;

                    // Init runs per request on a fresh service instance. An empty TaxApiUrl is
                    // passed through as is here, unlike in the constructor.
                    taxApiServices.Init(
                        financialProgram.TaxApiUrl,
                        financialProgram.TaxMemoryId,
                        financialProgram.TaxPrivateKey);

                    //فراخوانی متد استعلام مودیان
                    inquiryResultInfo = taxApiServices.InquiryByTime(model.SearchDate);
                    //بررسی خطای استعلام
                    if (!inquiryResultInfo.IsSuccess)
                    {
                        // Returning here leaves ListItems empty, and no stored record has been
                        // changed yet.
                        resultObj.IsSuccess = false;
                        //انتقال گزارش خطا
                        inquiryResultInfo.HelperErrorExceptionResultInfoCopyto(resultObj);
                        return resultObj;
                    }
                }

                #endregion ارتباط با مودیان

                //پیمایش فاکتورهای دریافت شده از سامانه مودیان برای همسان سازی کارتابل فاکتورها
                foreach (var inquiryItem in inquiryResultInfo.ListItems)
                {

                    //تطبیق اطلاعات استعلام و بازگشت مقدار برای گزارش نتایج
                    var inquiryProcessResultInfo = new InquiryObjectResultModel();
                    // Each item gets its own service instance, disposed before the records are
                    // touched; only the processed result is kept.
                    using (var taxApiServices = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
                    {
                        //بدست آوردن متن خطا
                        inquiryProcessResultInfo = taxApiServices.ProcessTaxApiInquiryData(inquiryItem.PacketType,
                            inquiryItem.Status, inquiryItem.Data?.ToString());
                    }

                    #region انتقال اطلاعات

                    // The row is added before the database updates, so an item whose update fails
                    // still appears in the returned list.
                    resultObj.ListItems.Add(new InquiryByTimeOutputRenderModel
                    {
                        ReferenceNumber = inquiryItem.ReferenceNumber,
                        Uid = inquiryItem.Uid,
                        Status = inquiryItem.Status,
                        Data = inquiryItem.Data,
                        PacketType = inquiryItem.PacketType,
                        FiscalId = inquiryItem.FiscalId,
                        IsSucces = inquiryProcessResultInfo.Success,
                        Errors = inquiryProcessResultInfo.Error.JsonHelperSerializeObject(),
                        Warnings = inquiryProcessResultInfo.Warning.JsonHelperSerializeObject(),
                    });

                    #endregion انتقال اطلاعات

                    #region چک کردن فاکتور

                    // Assigned inside the history block and read by the STI block, so the two
                    // blocks must stay in this order.
                    InvoiceSendHistory invoiceSendHistoryObj;

                    using (var invoiceSendHisoryServices = PyramidIocConfig.IocConfig
                        .GetInstance<ICoreInvoiceSendHistoryService>())
                    {
                        //جستجو و به هنگام سازی نهایی فاکتور ارسالی
                        var invoiceSendHistoryResultInfo =
                            invoiceSendHisoryServices.GetOneByReferenceNumber(inquiryItem.ReferenceNumber);
                        //بررسی زمان بازگشتنی فاکتور
                        if (!invoiceSendHistoryResultInfo.IsSuccess)
                        {
                            invoiceSendHistoryResultInfo.HelperErrorExceptionResultInfoCopyto(resultObj);
                            // Logged after the copy so the warning holds this call's error
                            // message.
                            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                            return resultObj;
                        }
                        invoiceSendHistoryObj = invoiceSendHistoryResultInfo.Item;
                        //انتظام اطلاعات
                        invoiceSendHistoryResultInfo.Item.ResultJson = inquiryItem.Data?.ToString();
                        // Uses the same serialisation as the Errors column of the output row, so
                        // both hold identical text.
                        invoiceSendHistoryResultInfo.Item.ErrorsJson = inquiryProcessResultInfo.Error.JsonHelperSerializeObject();
                        //ثبت اطلاعات
                        var editResultInfo = invoiceSendHisoryServices.Edit(invoiceSendHistoryResultInfo.Item);
                        if (!editResultInfo.IsSuccess)
                        {
                            editResultInfo.HelperErrorExceptionResultInfoCopyto(resultObj);
                            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                            return resultObj;
                        }
                    }

                    #endregion چک کردن فاکتور

                    #region بررسی تایید اختصاصی فاکتور

                    using (var stiTransactionService = PyramidIocConfig.IocConfig
                        .GetInstance<ISTITransactionService>())
                    {
                        //پردازش نتیجه نهادن خطا بر روی نتایج قبلی
                        Guid.TryParse(invoiceSendHistoryObj.InvoiceStiId, out var stiTransactionId);
                        // The STI transaction is reached only through InvoiceStiId on the history
                        // record, never through the inquiry item itself.
                        var stiTransactionResultInfo = stiTransactionService.GetOneById(stiTransactionId);
                        //بررسی صحت ثبت رکورد
                        if (!stiTransactionResultInfo.IsSuccess)
                        {
                            stiTransactionResultInfo.HelperErrorExceptionResultInfoCopyto(resultObj);
                            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                            return resultObj;
                        }
                        //ثبت نتیجه پردازش
                        stiTransactionResultInfo.Item.JsonResult = inquiryItem.Data?.ToString();
                        // Stored in UTC so result times compare across servers.
                        stiTransactionResultInfo.Item.ResultDate = DateTime.UtcNow;

                        var stiTransactionEditResultInfo = stiTransactionService.Edit(stiTransactionResultInfo.Item);
                        //بررسی ثبت صحیح
                        if (!stiTransactionEditResultInfo.IsSuccess)
                        {
                            stiTransactionEditResultInfo.HelperErrorExceptionResultInfoCopyto(resultObj);
                            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                            return resultObj;
                        }
                    }

                    #endregion بررسی تایید اختصاصی فاکتور
                }
            }
            catch (Exception ex)
            {
                // Rows added before the exception remain in ListItems, and only ex.Message is
                // kept, not the stack trace.
                resultObj.IsSuccess = false;
                resultObj.ErrorMessage = ex.Message;
            }

            #endregion محاسبه اطلاعات گزارش

            return resultObj;
        }

        #endregion پیاده سازی متدهای واسط آی
    }
}
