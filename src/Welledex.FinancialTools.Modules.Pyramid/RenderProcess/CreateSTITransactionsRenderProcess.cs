/*
 * Stores a batch of invoices as STI transactions in one bulk insert, passing each invoice's id
 * with its type converted to a short, and reports only whether the insert succeeded.
 */
using System.Linq;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class CreateSTITransactionsRenderProcess : RenderProcessBase<CreateSTITransactionsRenderInputModel, CreateSTITransactionsRenderOutputModel>, ICreateSTITransactionsRenderProcess
{
    public override ErrorExceptionResult<CreateSTITransactionsRenderOutputModel> RenderRun(CreateSTITransactionsRenderInputModel model)
    {
        var result = new ErrorExceptionResult<CreateSTITransactionsRenderOutputModel>();
        using (var iocPyramidSti = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
        {
            // short.Parse runs for every invoice before the insert starts; a type of "3" becomes
            // 3, while a non-numeric value throws FormatException and one above 32767 throws
            // OverflowException, so nothing is inserted.
            var resultFromPyramid = iocPyramidSti.BulkInsert(model.Invoices.Select(x => (x.InvoiceId, short.Parse(x.InvoiceType))).ToList());

            if (resultFromPyramid.IsSuccess == false)
            {
                resultFromPyramid.HelperErrorExceptionResultInfoCopyto(result);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
                return result;
            }
            // A failed insert has already returned, so IsSuccessful is always true when Item is
            // set here.
            result.Item = new CreateSTITransactionsRenderOutputModel()
            {
                IsSuccessful = resultFromPyramid.IsSuccess
            };
        }

        return result;
    }
}
