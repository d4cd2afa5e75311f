/*
 * Base for services whose default GetViewModel returns a new successful result whose Item is a
 * fresh, empty view model.
 */
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.Core.BaseServices;

public abstract class ServiceBase<TViewModel> where TViewModel : class, new()
{
    public virtual ErrorExceptionResult<TViewModel> GetViewModel()
    {
        return new ErrorExceptionResult<TViewModel>();
    }
}
