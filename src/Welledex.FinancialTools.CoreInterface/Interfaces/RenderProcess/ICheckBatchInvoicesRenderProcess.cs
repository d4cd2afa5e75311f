/*
 * Process contract that takes a list of invoice ids and returns one check result with a success
 * flag, errors and warnings.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ICheckBatchInvoicesRenderProcess : IRenderProcessBase<CheckBatchInvoicesInputRenderModel, CheckInvoiceOutputRenderModel>
{
}
