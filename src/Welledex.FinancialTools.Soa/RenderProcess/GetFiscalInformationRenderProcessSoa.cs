/*
 * Serves fiscal information requests as a thin front for the IGetFiscalInformationRenderProcess
 * implementation keyed by the configured program name, so callers use the interface while
 * IocConfig chooses the concrete provider.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class GetFiscalInformationRenderProcessSoa : IGetFiscalInformationRenderProcess
{
   
    public ErrorExceptionResult<GetFiscalInformationOutputRenderModel> Run(GetFiscalInformationInputRenderModel inputModel)
    {
        // Guards the lookup: a program name that fails the status check produces a failed result
        // naming this interface.
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<GetFiscalInformationOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IGetFiscalInformationRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IGetFiscalInformationRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    /// <summary>
    /// Nothing to free.
    /// </summary>
    public void Dispose()
    {
        
    }
}
