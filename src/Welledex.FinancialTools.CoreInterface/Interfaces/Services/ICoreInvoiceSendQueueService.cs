/*
 * Service contract for the InvoiceSendQueue table, with the same operations as the check queue
 * contract: deletes by key, invoice id or expiry, single and batch adds, and reads and counts
 * through a query transform. It differs only in the entity type.
 */
using System.Linq.Expressions;
using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.Core.Interfaces;

public interface ICoreInvoiceSendQueueService : IWrapperBase<InvoiceSendQueue>
{
    #region Delete
    ErrorExceptionResult DeleteId(Guid entityId);
    ErrorExceptionResult DeleteInvoiceId(long invoceId);
    ErrorExceptionResult DeleteExpired();
    #endregion

    #region Insert
    ErrorExceptionResult<InvoiceSendQueue> Add(InvoiceSendQueue model);
    ErrorExceptionResult<InvoiceSendQueue> Add(List<InvoiceSendQueue> model, Guid KeyLock);
    #endregion

    #region Read
    ErrorExceptionResult<InvoiceSendQueue> GetAll(Expression<Func<IQueryable<InvoiceSendQueue>, IQueryable<InvoiceSendQueue>>> includeFunction);
    ErrorExceptionResult GetCount(Expression<Func<IQueryable<InvoiceSendQueue>, IQueryable<InvoiceSendQueue>>> includeFunction = null);
    #endregion
}
