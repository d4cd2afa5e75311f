/*
 * Runs an inquiry over a time range by delegating to the IInquiryByTimeRangeRenderProcess resolved
 * from IocConfig with the configured program name as key; a failed status check for that name
 * returns an error result instead.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class InquiryByTimeRangeRenderProcessSoa : IInquiryByTimeRangeRenderProcess
{
   
    public ErrorExceptionResult<InquiryByTimeRangeOutputRenderModel> Run(InquiryByTimeRangeInputRenderModel inputModel)
    {
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<InquiryByTimeRangeOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IInquiryByTimeRangeRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        // The check and this lookup read the same configuration path, so both use the same program
        // name.
        return IocConfig.GetInstance<IInquiryByTimeRangeRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    public void Dispose()
    {
        
    }
}
