/*
 * Requests a token from the IGetTokenRenderProcess implementation registered for the configured
 * financial program, after IocConfig confirms that program name; the class itself only guards and
 * forwards.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class GetTokenRenderProcessSoa : IGetTokenRenderProcess
{
  
    public ErrorExceptionResult<GetTokenOutputRenderModel> Run(GetTokenInputRenderModel inputModel)
    {
        // The program name comes from IocConfig.GetCmsConfiguration on every call; nothing is
        // cached in this class.
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<GetTokenOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IGetTokenRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IGetTokenRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    /// <summary>
    /// Empty because the class owns nothing to dispose.
    /// </summary>
    public void Dispose()
    {
    }
}
