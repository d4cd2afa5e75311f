using System.Linq.Expressions;
using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.Modules.HatraInterface.Entities;

namespace Welledex.FinancialTools.Modules.HatraInterface.Interfaces;

/// <summary>
/// Lookups on ProductContent report failures in the returned result instead of throwing.
/// </summary>
public interface IProductContentService : IWrapperBase<ProductContent>
{
    ErrorExceptionResult<ProductContent> GetOne(int entityId);
    ErrorExceptionResult<ProductContent> Edit(ProductContent model);
    /// <summary>
    /// includeFunction reshapes the base query, for example by adding includes, before it runs.
    /// </summary>
    ErrorExceptionResult<ProductContent> GetAll(Expression<Func<IQueryable<ProductContent>, IQueryable<ProductContent>>> includeFunction);
}
