/*
 * Obtains economic code information by delegating to the IGetEconomicCodeInformationRenderProcess
 * that IocConfig resolves for the financial program named in the CMS configuration. A failed
 * status check on that name ends the call early with an error result; otherwise the resolved
 * implementation's result is returned directly.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class GetEconomicCodeInformationRenderProcessSoa : IGetEconomicCodeInformationRenderProcess
{
  
    public ErrorExceptionResult<GetEconomicCodeInformationOutputRenderModel> Run(GetEconomicCodeInformationInputRenderModel inputModel)
    {
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<GetEconomicCodeInformationOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IGetEconomicCodeInformationRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        // The input model is passed on unmodified, and nothing here inspects it.
        return IocConfig.GetInstance<IGetEconomicCodeInformationRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    public void Dispose()
    {
        
    }
}
