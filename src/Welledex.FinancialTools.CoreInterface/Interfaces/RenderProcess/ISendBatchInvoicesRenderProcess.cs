/*
 * Contract for sending invoices as a batch and returning the send output.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ISendBatchInvoicesRenderProcess : IRenderProcessBase<SendBatchInvoicesInputRenderModel, SendInvoiceOutputRenderModel>
{
}
