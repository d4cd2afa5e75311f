/*
 * Routes a single-invoice check through IocConfig: the configured financial program name selects a
 * registered ICheckInvoiceRenderProcess, whose Run gets the input model untouched and whose result
 * is returned as is.
 */
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Core.Config.CoreIocConfig;

namespace Welledex.FinancialTools.Soa.RenderProcess;

public class CheckInvoiceRenderProcessSoa : ICheckInvoiceRenderProcess
{
  
    public ErrorExceptionResult<CheckInvoiceOutputRenderModel> Run(CheckInvoiceInputRenderModel inputModel)
    {
        // The name is checked before the lookup, so a program that fails the check yields an error
        // result instead of a resolved instance.
        if (!IocConfig.GetInstanceStatusRegistery(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .ProgramName))
        {
            return new ErrorExceptionResult<CheckInvoiceOutputRenderModel>
            {
                IsSuccess = false,
                ErrorMessage = "WELLEDEX Custom Error IocConfig Class: ICheckInvoiceRenderProcess " + IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.ProgramName
            };
        }
        return IocConfig.GetInstance<ICheckInvoiceRenderProcess>(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
            .ProgramName).Run(inputModel);
    }

    /// <summary>
    /// No state to clean up.
    /// </summary>
    public void Dispose()
    {
    }
}
