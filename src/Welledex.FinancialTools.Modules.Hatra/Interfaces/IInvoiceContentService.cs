using System.Linq.Expressions;
using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.Modules.HatraInterface.Entities;

namespace Welledex.FinancialTools.Modules.HatraInterface.Interfaces;

/// <summary>
/// Lookups on InvoiceContent report failures in the returned result instead of throwing.
/// </summary>
public interface IInvoiceContentService : IWrapperBase<InvoiceContent>
{
    ErrorExceptionResult<InvoiceContent> GetOne(int entityId);
    ErrorExceptionResult<InvoiceContent> Edit(InvoiceContent model);
    /// <summary>
    /// includeFunction reshapes the base query, for example by adding includes, before it runs.
    /// </summary>
    ErrorExceptionResult<InvoiceContent> GetAll(Expression<Func<IQueryable<InvoiceContent>, IQueryable<InvoiceContent>>> includeFunction);
}
