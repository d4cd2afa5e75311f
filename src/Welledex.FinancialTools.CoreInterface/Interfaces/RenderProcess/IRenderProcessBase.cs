/*
 * Shared shape of the processes: a disposable whose Run maps one input model to a wrapped result.
 */
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IRenderProcessBase<TInput, TOutput> : IDisposable
{
    ErrorExceptionResult<TOutput> Run(TInput inputModel);
}
