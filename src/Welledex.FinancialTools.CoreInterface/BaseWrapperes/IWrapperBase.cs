/*
 * Contract for wrappers that expose a view model of a class type with a parameterless constructor,
 * and that callers must dispose.
 */
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.CoreInterface.BaseWrapperes;
public interface IWrapperBase<TViewModel> : IDisposable where TViewModel : class,new()
{
    ErrorExceptionResult<TViewModel> GetViewModel();
}
