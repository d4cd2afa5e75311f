/*
 * Reads every STI transaction whose Status equals 0 and reports how many there are. A single
 * service call fetches the list. Its error details are copied into the result, and its list count
 * becomes TotalRowCount.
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
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.CoreInterface.RenderModels.Tax;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using System.Linq;
using System.Linq.Expressions;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess
{
    public class InvoiceGetAllDbRenderProcess : RenderProcessBase<InvoiceGetAllDbInputRenderModel, InvoiceGetAllDbOutputRenderModel>, IInvoiceGetAllDbRenderProcess
    {

        public override ErrorExceptionResult<InvoiceGetAllDbOutputRenderModel> RenderRun(
            InvoiceGetAllDbInputRenderModel model)
        {
            //ثبت نتیجه پردازش
            var resultObj = new ErrorExceptionResult<InvoiceGetAllDbOutputRenderModel>();

            #region محاسبه نتایج

            var operationResult =
                new ErrorExceptionResult<STITransaction>();

            using (var stiTransactionServices =
                   PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            {
                // The filter is passed as a function over the queryable set, so the Status == 0
                // condition is applied inside GetAll.
                operationResult =
                    stiTransactionServices.GetAll(x=>x.Where(y=>y.Status == 0));

                //پردازش نتیجه نهادن خطا بر روی نتایج قبلی
                operationResult.HelperErrorExceptionResultInfoCopyto(resultObj);
                // The count is taken from operationResult.ListItems, not from anything in
                // resultObj.
                resultObj.TotalRowCount = operationResult.ListItems.Count;
            }

            #endregion محاسبه نتایج

            // Errors are not logged here. They reach the caller only through the copied result
            // info.
            return resultObj;
        }
    }
}
