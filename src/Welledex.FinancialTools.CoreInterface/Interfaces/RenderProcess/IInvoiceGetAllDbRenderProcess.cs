/*
 * Contract for reading all invoices from the database, using the input and output models of the
 * tax render namespace.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels.Tax;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IInvoiceGetAllDbRenderProcess : IRenderProcessBase<InvoiceGetAllDbInputRenderModel, InvoiceGetAllDbOutputRenderModel>
{
}
