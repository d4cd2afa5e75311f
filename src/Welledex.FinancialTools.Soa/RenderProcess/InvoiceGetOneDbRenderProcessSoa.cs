using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

/// <summary>
/// Facade for invoice lookup. Run forwards to the implementation registered under the configured
/// program name, so callers stay unaware of which module serves the request.
/// </summary>
public class InvoiceGetOneDbRenderProcessSoa : IInvoiceGetOneDbRenderProcess
{
  
    public ErrorExceptionResult<InvoiceGetOneDbOutputRenderModel> Run(InvoiceGetOneDbInputRenderModel inputModel)
    {
        // The registration is checked first so an unregistered program name yields a failed result
        // carrying that name, instead of resolving a missing instance.
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<InvoiceGetOneDbOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: IInvoiceGetOneDbRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<IInvoiceGetOneDbRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    /// <summary>
    /// Nothing to release: the resolved instance lives only for the Run call.
    /// </summary>
    public void Dispose()
    {
    }
}
