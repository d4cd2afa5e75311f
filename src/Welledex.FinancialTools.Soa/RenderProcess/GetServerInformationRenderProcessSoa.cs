/*
 * Answers server information requests through IocConfig: the financial program name from the CMS
 * app settings is checked and then used as the key to resolve an
 * IGetServerInformationRenderProcess, whose Run output becomes this method's output.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class GetServerInformationRenderProcessSoa : IGetServerInformationRenderProcess
{
   
    public ErrorExceptionResult<GetServerInformationOutputRenderModel> Run(
        GetServerInformationInputRenderModel inputModel)
    {
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            // The error text is a fixed prefix, then the interface name, a space and the program
            // name.
            return new ErrorExceptionResult<GetServerInformationOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IGetServerInformationRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IGetServerInformationRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    /// <summary>
    /// The class is stateless, so this is empty.
    /// </summary>
    public void Dispose()
    {
       
    }
}
