/*
 * Looks up an invoice's status at the tax service by its Uid and memory id, returns what the
 * service reported, and writes the result back to the invoice's send-history record and its linked
 * STI transaction. The steps run in a fixed order: the inquiry comes first, then the history
 * record is found by the Uid the service returned, and that record's InvoiceStiId locates the
 * transaction. Each service is resolved from an IoC container and disposed when its using block
 * ends. A failure at any step copies its error details into the result and returns at once. Thrown
 * exceptions are caught and their message returned.
 */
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
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess
{
    public class InquiryByUidRenderProcess : RenderProcessBase<InquiryByUidInputRenderModel, InquiryByUidOutputRenderModel>, IInquiryByUidRenderProcess
    {
        #region متد سازنده

        public InquiryByUidRenderProcess()
        {

        }

        #endregion متد سازنده

        #region پیاده سازی متدهای واسط آی

        /// <summary>
        /// Runs the inquiry and both updates in one pass and returns the shared resultObj, which
        /// carries either the output item or the first error met.
        /// </summary>
        public override ErrorExceptionResult<InquiryByUidOutputRenderModel> RenderRun(
            InquiryByUidInputRenderModel model)
        {
            //ثبت نتیجه پردازش
            var resultObj = new ErrorExceptionResult<InquiryByUidOutputRenderModel>();

            #region محاسبه اطلاعات گزارش

            try
            {
                // These start as empty objects and are replaced inside the using block. They are
                // declared outside it because the mapping and the database updates still need them
                // after the tax service is disposed.
                var inquiryResult = new ErrorExceptionResult<InquiryModel>();

                var inquiryProcessResult = new InquiryObjectResultModel();

                //تطبیق فاکتور استعلام شده
                #region ارتباط با مودیان

                using (var taxApiServices = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
                {
                    //تنظیم اتصال به مودیان
                    var financialProgram = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;

                    // Init has to run before InquiryByUid, because it supplies the endpoint,
                    // memory id and private key the call uses. All three come from the
                    // FinancialProgram section of the app settings.
                    taxApiServices.Init(
                        financialProgram.TaxApiUrl,
                        financialProgram.TaxMemoryId,
                        financialProgram.TaxPrivateKey);

                    //فراخوانی متد استعلام مودیان
                    inquiryResult = taxApiServices.InquiryByUid(model.Uid, model.MemoryId);
                    //بررسی خطای استعلام
                    if (!inquiryResult.IsSuccess)
                    {
                        // Unlike the later failures, an inquiry failure is returned without a
                        // performance-log warning.
                        resultObj.IsSuccess = false;
                        //انتقال گزارش خطا
                        inquiryResult.HelperErrorExceptionResultInfoCopyto(resultObj);
                        return resultObj;
                    }

                    //بدست آوردن متن خطا
                    inquiryProcessResult = taxApiServices.ProcessTaxApiInquiryData(inquiryResult.Item.PacketType,
                        inquiryResult.Item.Status, inquiryResult.Item.Data?.ToString());
                }

                #endregion ارتباط با مودیان

                #region انتقال اطلاعات

                // The Item is assigned before any database update, so it is already set if a later
                // step returns early. IsSucces comes from the processed packet, not from the HTTP
                // call. Errors and Warnings are stored as JSON strings.
                resultObj.Item = new InquiryByUidOutputRenderModel
                {
                    ReferenceNumber = inquiryResult.Item.ReferenceNumber,
                    Uid = inquiryResult.Item.Uid,
                    Status = inquiryResult.Item.Status,
                    Data = inquiryResult.Item.Data,
                    PacketType = inquiryResult.Item.PacketType,
                    FiscalId = inquiryResult.Item.FiscalId,
                    IsSucces = inquiryProcessResult.Success,
                    Errors = inquiryProcessResult.Error.JsonHelperSerializeObject(),
                    Warnings = inquiryProcessResult.Warning.JsonHelperSerializeObject(),
                };

                #endregion انتقال اطلاعات

                #region چک کردن فاکتور

                // Declared outside the using block so that its InvoiceStiId can still be read
                // after the history service is disposed.
                InvoiceSendHistory invoiceSendHistoryObj;
                //هنگامیکه فاکتور برگشت می خورد وضعیت ارسال باید آپدیت شود

                using (var invoiceSendHisoryServices = PyramidIocConfig.IocConfig.GetInstance<ICoreInvoiceSendHistoryService>())
                {
                    // The lookup uses the Uid echoed back by the tax service rather than
                    // model.Uid.
                    var invoiceResult =
                        invoiceSendHisoryServices.GetOneByUid(inquiryResult.Item.Uid);
                    if (!invoiceResult.IsSuccess)
                    {
                        invoiceResult.HelperErrorExceptionResultInfoCopyto(resultObj);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                        return resultObj;
                    }

                    invoiceSendHistoryObj = invoiceResult.Item;

                    // The raw response text and the serialized errors are stored on the record,
                    // using the same serialization as the Errors field of the output.
                    invoiceResult.Item.ResultJson = inquiryResult.Item.Data?.ToString();
                    invoiceResult.Item.ErrorsJson = inquiryProcessResult.Error.JsonHelperSerializeObject();
                    // Edit persists the changed record. A failed save stops processing before the
                    // STI transaction is touched.
                    var editResultInfo = invoiceSendHisoryServices.Edit(invoiceResult.Item);
                    if (!editResultInfo.IsSuccess)
                    {
                        editResultInfo.HelperErrorExceptionResultInfoCopyto(resultObj);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                        return resultObj;
                    }
                }

                #endregion چک کردن فاکتور

                #region بررسی تایید اختصاصی فاکتور

                // The transaction is linked to the invoice through the history record's
                // InvoiceStiId, which is held as text and parsed to a Guid.
                using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
                {
                    //پردازش نتیجه نهادن خطا بر روی نتایج قبلی
                    Guid.TryParse(invoiceSendHistoryObj.InvoiceStiId, out var stiTransactionId);
                    // The parse result is not checked. Whether processing continues depends only
                    // on the outcome of GetOneById.
                    var stiTransactionResultInfo = stiTransactionService.GetOneById(stiTransactionId);
                    //بررسی صحت ثبت رکورد
                    if (!stiTransactionResultInfo.IsSuccess)
                    {
                        stiTransactionResultInfo.HelperErrorExceptionResultInfoCopyto(resultObj);
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                        return resultObj;
                    }
                    //ثبت نتیجه پردازش
                    stiTransactionResultInfo.Item.JsonResult = inquiryResult.Item.Data?.ToString();
                    // Records when the inquiry result was stored, in UTC.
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
            catch (Exception ex)
            {
                // Any exception thrown along the way ends up here, including ones from the service
                // calls. Only its message is kept, and an Item assigned earlier stays in place.
                resultObj.IsSuccess = false;
                resultObj.ErrorMessage = ex.Message;
            }

            #endregion محاسبه اطلاعات گزارش

            return resultObj;
        }

        #endregion پیاده سازی متدهای واسط آی
    }
}
