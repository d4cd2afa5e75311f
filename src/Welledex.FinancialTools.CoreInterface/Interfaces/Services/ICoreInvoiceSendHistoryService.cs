/*
 * Service contract for InvoiceSendHistory records. It offers single-record lookups by invoice id,
 * reference number or uid, add and edit operations, and a read and count path that runs through an
 * expression transforming the IQueryable, which lets callers compose filters, ordering or
 * includes.
 */
using System.Linq.Expressions;
using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.Core.Interfaces;

public interface ICoreInvoiceSendHistoryService : IWrapperBase<InvoiceSendHistory>
{
    #region Insert & Edit
    ErrorExceptionResult<InvoiceSendHistory> GetOneByInvoiceId(long entityId);

    ErrorExceptionResult<InvoiceSendHistory> GetOneByReferenceNumber(string referenceNumber);

    ErrorExceptionResult<InvoiceSendHistory> GetOneByUid(string uid);

    ErrorExceptionResult<InvoiceSendHistory> Edit(InvoiceSendHistory model);

    ErrorExceptionResult<InvoiceSendHistory> Add(InvoiceSendHistory model);
    #endregion

    #region Read

    ErrorExceptionResult<InvoiceSendHistory> GetAll(Expression<Func<IQueryable<InvoiceSendHistory>, IQueryable<InvoiceSendHistory>>> includeFunction);

    /// <summary>
    /// The transform is optional and annotated nullable, so a count can be taken over the
    /// unmodified query.
    /// </summary>
    ErrorExceptionResult GetCount(Expression<Func<IQueryable<InvoiceSendHistory>, IQueryable<InvoiceSendHistory>>>? includeFunction = null);
    #endregion
}
