/*
 * Contract for listing invoices with optional status, type and date filters; the list arrives in
 * the result's Item.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IGetAllInvoicesRenderProcess : IRenderProcessBase<GetAllInvoicesInputRenderModel, List<GetAllInvoicesOutputRenderModel>>
{
}
