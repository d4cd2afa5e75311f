/*
 * Contract for reading one invoice from the database with its own input and output models.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IInvoiceGetOneDbRenderProcess : IRenderProcessBase<InvoiceGetOneDbInputRenderModel, InvoiceGetOneDbOutputRenderModel>
{
}
