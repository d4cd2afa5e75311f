using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

/// <summary>
/// Forwards to the IInquiryByUidRenderProcess registered under the configured FinancialProgram
/// ProgramName. Callers never choose the program.
/// </summary>
public class InquiryByUidRenderProcessSoa : IInquiryByUidRenderProcess
{
  
    public ErrorExceptionResult<InquiryByUidOutputRenderModel> Run(InquiryByUidInputRenderModel inputModel)
    {
        // An unregistered program name returns a failed result naming it, rather than a resolve
        // exception.
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<InquiryByUidOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IInquiryByUidRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IInquiryByUidRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    public void Dispose()
    {
    }
}
