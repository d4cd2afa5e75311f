/*
 * Contract for sending several invoices, using its own input model.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ISendInvoicesRenderProcess : IRenderProcessBase<SendInvoicesInputRenderModel, SendInvoiceOutputRenderModel>
{
}
