/*
 * Looks up records by reference id by forwarding the input model to the
 * IInquiryByReferenceIdRenderProcess that IocConfig returns for the program named in
 * AppSettings.FinancialProgram, once that name passes IocConfig's status check.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class InquiryByReferenceIdRenderProcessSoa : IInquiryByReferenceIdRenderProcess
{
   
    public ErrorExceptionResult<InquiryByReferenceIdOutputRenderModel> Run(InquiryByReferenceIdInputRenderModel inputModel)
    {
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            // The failure is returned instead of thrown, so callers handle an unavailable program
            // through IsSuccess.
            return new ErrorExceptionResult<InquiryByReferenceIdOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IInquiryByReferenceIdRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IInquiryByReferenceIdRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    /// <summary>
    /// No fields, so nothing to release.
    /// </summary>
    public void Dispose()
    {
        
    }
}
