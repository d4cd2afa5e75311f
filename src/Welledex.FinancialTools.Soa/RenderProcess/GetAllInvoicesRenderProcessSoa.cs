/*
 * Fetches the invoice list by handing the input to the IGetAllInvoicesRenderProcess implementation
 * registered in IocConfig for the configured program, after checking that program name; being
 * internal, the class is usable only inside this assembly.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

internal class GetAllInvoicesRenderProcessSoa : IGetAllInvoicesRenderProcess
{
    /// <summary>
    /// Empty because no resources are held.
    /// </summary>
    public void Dispose()
    {
    }

    public ErrorExceptionResult<List<GetAllInvoicesOutputRenderModel>> Run(GetAllInvoicesInputRenderModel inputModel)
    {
        // When the check fails, only IsSuccess and ErrorMessage are set on the returned result.
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<List<GetAllInvoicesOutputRenderModel>>()
            {
                IsSuccess = false,
                ErrorMessage ="WELLEDEX Custom Error IocConfig Class: IGetAllInvoicesRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IGetAllInvoicesRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }
}
