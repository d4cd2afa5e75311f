/*
 * Forwards a batch invoice send to the ISendBatchInvoicesRenderProcess implementation that
 * IocConfig resolves by the configured financial program name. It returns an unsuccessful result
 * instead when GetInstanceStatusRegistery reports false for that name.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class SendBatchInvoicesRenderProcessSoa : ISendBatchInvoicesRenderProcess
{
  
    public ErrorExceptionResult<SendInvoiceOutputRenderModel> Run(SendBatchInvoicesInputRenderModel inputModel)
    {
        // The check and the lookup both read the program name from the CMS settings on every call,
        // so they use the same key.
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<SendInvoiceOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: ISendBatchInvoicesRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<ISendBatchInvoicesRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    public void Dispose()
    {
    }
}
