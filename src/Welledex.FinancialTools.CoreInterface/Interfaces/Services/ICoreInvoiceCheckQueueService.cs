/*
 * Service contract for the InvoiceCheckQueue table: deleting by key, by invoice id or by expiry,
 * adding one row or a batch, and reading or counting through a caller-supplied query transform.
 * Deletes and counts return the non-generic ErrorExceptionResult.
 */
using System.Linq.Expressions;
using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.Core.Interfaces;

public interface ICoreInvoiceCheckQueueService : IWrapperBase<InvoiceCheckQueue>
{
    #region Delete
    ErrorExceptionResult DeleteId(Guid entityId);
    ErrorExceptionResult DeleteInvoiceId(long invoceId);
    ErrorExceptionResult DeleteExpired();
    #endregion

    #region Insert
    ErrorExceptionResult<InvoiceCheckQueue> Add(InvoiceCheckQueue model);
    /// <summary>
    /// The batch overload takes a separate KeyLock that applies to the whole list.
    /// </summary>
    ErrorExceptionResult<InvoiceCheckQueue> Add(List<InvoiceCheckQueue> model, Guid KeyLock);
    #endregion

    #region Read
    ErrorExceptionResult<InvoiceCheckQueue> GetAll(Expression<Func<IQueryable<InvoiceCheckQueue>, IQueryable<InvoiceCheckQueue>>> includeFunction);
    /// <summary>
    /// The transform can be left out, for example to count without a filter; GetAll has no such
    /// default and requires one.
    /// </summary>
    ErrorExceptionResult GetCount(Expression<Func<IQueryable<InvoiceCheckQueue>, IQueryable<InvoiceCheckQueue>>> includeFunction = null);
    #endregion
}
