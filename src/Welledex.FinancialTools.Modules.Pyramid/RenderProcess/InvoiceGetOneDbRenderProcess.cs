/*
 * Builds a single invoice's view from the database: its header, body lines and payments. The
 * model's InvoiceNumber is parsed to an integer id. That id is used first to confirm that an STI
 * transaction exists, and then to load the invoice detail for the given Type. A failure in either
 * lookup copies its error info, logs a warning and returns early. Otherwise the detail is
 * converted to DTOs on the result item.
 */
using MongoDB.Bson;
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.BusinessInterface.Models;
using Welledex.FinancialTools.Core.BaseProcess;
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
    public class InvoiceGetOneDbRenderProcess : RenderProcessBase<InvoiceGetOneDbInputRenderModel, InvoiceGetOneDbOutputRenderModel>, IInvoiceGetOneDbRenderProcess
    {

        public override ErrorExceptionResult<InvoiceGetOneDbOutputRenderModel> RenderRun(
            InvoiceGetOneDbInputRenderModel model)
        {
            //ثبت نتیجه پردازش
            var resultObj = new ErrorExceptionResult<InvoiceGetOneDbOutputRenderModel>();

            #region محاسبه نتایج

            // Both results are declared outside the using block because the DTO mapping below
            // reads them after the service is disposed.
            var operationResult = new ErrorExceptionResult<STITransaction>();
            var operationInvoiceHeaderResult = new ErrorExceptionResult<InvoiceDtoModel>();
            // InvoiceNumber is parsed with TryParse. An unparsable number leaves invoiceId at its
            // default, and both lookups still run with that value.
            using (var stiTransactionServices = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            {
                //مقدار سند یکتا
                int.TryParse(model.InvoiceNumber, out var invoiceId);

                //بدست آوردن سند فاکتور مربوطه
                operationResult = stiTransactionServices.GetOneByInvoiceId(invoiceId);
                if (!operationResult.IsSuccess)
                {
                    operationResult.HelperErrorExceptionResultInfoCopyto(resultObj);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                    return resultObj;
                }

                //بدست آوردن بدنه و مشخصات فاکتور مربوطه
                operationInvoiceHeaderResult =
                    stiTransactionServices.GetInvoiceDetailById(invoiceId, int.Parse(model.Type));
                // Type is converted with int.Parse. Unlike the TryParse above, this throws on a
                // non-numeric value, and this method has no try/catch.
                if (!operationInvoiceHeaderResult.IsSuccess)
                {
                    operationInvoiceHeaderResult.HelperErrorExceptionResultInfoCopyto(resultObj);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                    return resultObj;
                }
            }

            if (!operationResult.IsSuccess)
            {
                operationResult.HelperErrorExceptionResultInfoCopyto(resultObj);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(resultObj.ErrorMessage);
                return resultObj;
            }

            #region سربرگ و بدنه فاکتور

            // Header and Bodys are each converted with ToDto, so the body lines are mapped as a
            // collection.
            resultObj.Item.Header = operationInvoiceHeaderResult.Item.Header.ToDto();
            resultObj.Item.Body = operationInvoiceHeaderResult.Item.Bodys.ToDto();

            #endregion سربرگ و بدنه فاکتور

            #region پرداخت های فاکتور
            //پرداخت های فاکتور

            resultObj.Item.Payments = operationInvoiceHeaderResult.Item.Payments.ToDto();

            #endregion پرداخت های فاکتور

            #endregion محاسبه نتایج

            // Payments are mapped the same way as the header and body. The result returns without
            // any explicit success flag being set here.
            return resultObj;
        }
    }
}
