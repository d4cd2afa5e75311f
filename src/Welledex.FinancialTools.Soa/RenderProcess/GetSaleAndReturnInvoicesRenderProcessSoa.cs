/*
 * Retrieves sale and return invoices by checking the configured program name with IocConfig and,
 * if the check passes, running the IGetSaleAndReturnInvoicesRenderProcess registered under that
 * name; the internal class is visible only within its own assembly.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

internal class GetSaleAndReturnInvoicesRenderProcessSoa : IGetSaleAndReturnInvoicesRenderProcess
{
    /// <summary>
    /// No resources to release.
    /// </summary>
    public void Dispose()
    {
    }

    public ErrorExceptionResult<List<GetSaleAndReturnInvoicesOutputRenderModel>> Run(GetSaleAndReturnInvoicesInputRenderModel inputModel)
    {
        // On failure the error result sets only IsSuccess and ErrorMessage, and any other result
        // properties keep their defaults.
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<List<GetSaleAndReturnInvoicesOutputRenderModel>>()
            {
                IsSuccess = false,
                ErrorMessage ="WELLEDEX Custom Error IocConfig Class: IGetSaleAndReturnInvoicesRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IGetSaleAndReturnInvoicesRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }
}
