/*
 * Runs an inquiry by time through the IInquiryByTimeRenderProcess that IocConfig keeps for the
 * configured financial program, and returns that implementation's result, or a failed result when
 * the program name fails IocConfig's status check.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class InquiryByTimeRenderProcessSoa : IInquiryByTimeRenderProcess
{
   
    /// <summary>
    /// Returns whatever the resolved implementation returns; the only handling added here is the
    /// guard.
    /// </summary>
    public ErrorExceptionResult<InquiryByTimeOutputRenderModel> Run(InquiryByTimeInputRenderModel inputModel)
    {
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<InquiryByTimeOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IInquiryByTimeRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IInquiryByTimeRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    /// <summary>
    /// Nothing is held, so nothing is freed.
    /// </summary>
    public void Dispose()
    {
       
    }
}
