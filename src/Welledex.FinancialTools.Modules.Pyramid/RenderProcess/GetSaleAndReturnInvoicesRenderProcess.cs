/*
 * Fetches sale and return invoices for a date range and type from an STI transaction service
 * resolved from the Pyramid container, and converts them to output DTOs with ToDto. A failed
 * service result has its error details copied across and logged as a warning, and the method
 * returns without setting Item. The service is disposed when RenderRun exits.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.Core.Poco;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class
    GetSaleAndReturnInvoicesRenderProcess : RenderProcessBase<GetSaleAndReturnInvoicesInputRenderModel,
        List<GetSaleAndReturnInvoicesOutputRenderModel>>
            , IGetSaleAndReturnInvoicesRenderProcess
{
    public override ErrorExceptionResult<List<GetSaleAndReturnInvoicesOutputRenderModel>>
        RenderRun(GetSaleAndReturnInvoicesInputRenderModel model)
    {
        var result = new ErrorExceptionResult<List<GetSaleAndReturnInvoicesOutputRenderModel>>();
        using ISTITransactionService
            stiTransactionService =
                PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>();

        // FromDate, ToDate and Type are passed through unchanged; this method makes no range
        // check.
        var resultInvoce=stiTransactionService.GetSaleAndReturnInvoices(model.FromDate,model.ToDate,model.Type);
        if (!resultInvoce.IsSuccess)
        {
            
            resultInvoce.HelperErrorExceptionResultInfoCopyto(result);
            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
            return result;
        }

        result.Item = resultInvoce.Item.ToDto();
        return result;
    }
}
