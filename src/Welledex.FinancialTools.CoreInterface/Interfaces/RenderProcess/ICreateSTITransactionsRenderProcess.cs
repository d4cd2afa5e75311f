/*
 * Contract that takes sale and return invoice rows and reports whether transaction records were
 * created.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ICreateSTITransactionsRenderProcess : IRenderProcessBase<CreateSTITransactionsRenderInputModel, CreateSTITransactionsRenderOutputModel>
{
}
