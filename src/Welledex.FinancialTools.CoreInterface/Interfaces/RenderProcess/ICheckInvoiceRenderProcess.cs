/*
 * Contract for checking a single invoice by id, giving the same output as the batch check.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ICheckInvoiceRenderProcess : IRenderProcessBase<CheckInvoiceInputRenderModel, CheckInvoiceOutputRenderModel>
{
}
