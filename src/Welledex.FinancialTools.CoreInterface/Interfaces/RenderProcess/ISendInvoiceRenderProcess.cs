/*
 * Contract for sending one invoice and returning the send output model.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ISendInvoiceRenderProcess : IRenderProcessBase<SendInvoiceInputRenderModel, SendInvoiceOutputRenderModel>
{
}
