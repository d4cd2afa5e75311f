/*
 * Contract for checking invoices selected by status values and a row count.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ICheckInvoicesRenderProcess : IRenderProcessBase<CheckInvoicesInputRenderModel, CheckInvoiceOutputRenderModel>
{
}
