/*
 * Contract that fetches sale and return invoices between two date strings for a type, returning a
 * list.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IGetSaleAndReturnInvoicesRenderProcess : IRenderProcessBase<GetSaleAndReturnInvoicesInputRenderModel, List<GetSaleAndReturnInvoicesOutputRenderModel>>
{
}
