/*
 * Contract for sending invalidation invoices, taking the same input model as sending a single
 * invoice.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ISendInvalidationInvoicesRenderProcess : IRenderProcessBase<SendInvoiceInputRenderModel, SendInvoiceOutputRenderModel>
{
}
