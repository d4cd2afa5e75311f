/*
 * Data access for InvoiceCheckQueue rows, built on a SQL base service whose CoreDbContext unit of
 * work comes from the core IoC container at construction. Each write checks its input, stages a
 * change on CmsDbSet, then calls SaveChanges and reports the outcome in an ErrorExceptionResult.
 * When a step fails, IsSuccess is set to false with a message, or the save result's error info is
 * copied over. Rows are deleted by row id, by invoice id or by age, and added singly or as a batch
 * filtered against invoice ids already queued. The reads return a list or a count shaped by a
 * caller-supplied query function.
 */
using Microsoft.EntityFrameworkCore;
using MongoDB.Bson;
using Welledex.FinancialTools.BusinessRepository.Interfaces;
using Welledex.FinancialTools.Core.BaseServices;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.DbContext;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Welledex.FinancialTools.Core.Services
{
    public class CoreInvoiceCheckQueueService : ServiceMsSqlBase<InvoiceCheckQueue>, ICoreInvoiceCheckQueueService
    {
        /// <summary>
        /// The base class gets its unit of work from the static container, so the service is built
        /// with no constructor arguments.
        /// </summary>
        public CoreInvoiceCheckQueueService() : base(CoreIocConfig.IocConfig.GetInstance<IMsSqlUnitOfWork<CoreDbContext>>())
        {

        }


        /// <summary>
        /// Removes the row whose Id matches. Input that IsNullOrDefault flags is refused before any
        /// query, an unmatched id returns NotFoundData, and otherwise the result mirrors
        /// SaveChanges.
        /// </summary>
        public ErrorExceptionResult DeleteId(Guid id)
        {
            var result = new ErrorExceptionResult<InvoiceCheckQueue>();
            if (IsNullOrDefault(id))
            {
                result.IsSuccess = false;
                result.ErrorMessage = "Id Is Null Or Ziro";
                return result;
            }

            // The row is loaded untracked, so Remove attaches this detached instance in the
            // Deleted state. The delete only reaches the database at SaveChanges.
            var model = CmsDbSet.AsNoTracking().Where(x => x.Id.Equals(id)).FirstOrDefault();
            if (model == null || model.Id.Equals("") || model.Id.Equals(null) || model.Id.Equals(0) || model.Id.Equals(ObjectId.Empty))
            {
                result.IsSuccess = false;
                result.ErrorType = ResultErrorTypeEnum.NotFoundData;
                result.ErrorMessage = "Not Find";
                return result;
            }

            try
            {
                CmsDbSet.Remove(model);

            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
            }

            try
            {

                // SaveChanges runs even when Remove threw. A failing save has its error info
                // copied onto result.
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(result);
                }


            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Deletes a single queue row for the invoice. If several rows share the InvoiceId, only
        /// the one whose Id sorts last in the database's descending order is removed. For example,
        /// two rows for invoice 42 leave one row behind.
        /// </summary>
        public ErrorExceptionResult DeleteInvoiceId(long invoiceId)
        {
            var result = new ErrorExceptionResult<InvoiceCheckQueue>();
            if (IsNullOrDefault(invoiceId))
            {
                result.IsSuccess = false;
                result.ErrorMessage = "Id Is Null Or Ziro";
                return result;
            }

            var model = CmsDbSet.AsNoTracking().Where(x => x.InvoiceId.Equals(invoiceId)).OrderByDescending(x => x.Id).FirstOrDefault();
            if (model == null || model.Id.Equals("") || model.Id.Equals(null) || model.Id.Equals(0) || model.Id.Equals(ObjectId.Empty))
            {
                result.IsSuccess = false;
                result.ErrorType = ResultErrorTypeEnum.NotFoundData;
                result.ErrorMessage = "Not Find";
                return result;
            }

            try
            {
                CmsDbSet.Remove(model);

            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
            }

            try
            {

                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(result);
                }


            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Deletes every row created more than ten minutes before the current UTC time. Measured
        /// from now, a row created 11 minutes ago is removed and one created 9 minutes ago stays.
        /// </summary>
        public ErrorExceptionResult DeleteExpired()
        {
            var result = new ErrorExceptionResult<InvoiceCheckQueue>();


            // The query is deferred and untracked. RemoveRange enumerates it and marks each loaded
            // entity Deleted, so with no matches nothing is marked.
            var Data = CmsDbSet.AsNoTracking().Where(x => x.CreateDateTime < DateTime.UtcNow.AddMinutes(-10));

            try
            {
                CmsDbSet.RemoveRange(Data);

            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
            }

            try
            {

                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(result);
                }


            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Inserts one row. On success Item is the same instance passed in, so values EF writes
        /// back during the save, such as generated keys, are visible to the caller.
        /// </summary>
        public ErrorExceptionResult<InvoiceCheckQueue> Add(InvoiceCheckQueue model)
        {
            var result = new ErrorExceptionResult<InvoiceCheckQueue>();
            if (model == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "model Is Null";
                return result;
            }

            try
            {
                CmsDbSet.Add(model);
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
                return result;
            }

            try
            {
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(result);
                }
                else
                {
                    result.Item = model;
                }
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
                return result;
            }

            return result;
        }

        /// <summary>
        /// Inserts the entries whose InvoiceId is not yet queued. It then returns every stored row
        /// carrying KeyLock, not just the rows inserted by this call.
        /// </summary>
        public ErrorExceptionResult<InvoiceCheckQueue> Add(List<InvoiceCheckQueue> model, Guid KeyLock)
        {
            var result = new ErrorExceptionResult<InvoiceCheckQueue>();
            if (model == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "model Is Null";
                return result;
            }

            try
            {
                // Each entry runs its own database query over all queued InvoiceIds. With invoice
                // 7 already queued, an incoming list for 7 and 8 keeps only 8. Entries that repeat
                // an InvoiceId within the incoming list are not filtered against each other.
                model = model.Where(x=> CmsDbSet.Select(y=>y.InvoiceId).All(l=> l != x.InvoiceId)).ToList();

                CmsDbSet.AddRange(model);
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
                return result;
            }

            try
            {
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(result);
                }
                else
                {
                    // This reads back from the database instead of the filtered list, so earlier
                    // rows stored with the same KeyLock appear alongside the new ones.
                    result.ListItems = CmsDbSet.Where(x=>x.KeyLock == KeyLock).ToList();
                }
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
                return result;
            }
            return result;
        }

        /// <summary>
        /// A null includeFunction is refused, so a caller wanting every row must pass an identity
        /// function such as q =&gt; q.
        /// </summary>
        public ErrorExceptionResult<InvoiceCheckQueue> GetAll(Expression<Func<IQueryable<InvoiceCheckQueue>, IQueryable<InvoiceCheckQueue>>> includeFunction)
        {
            var result = new ErrorExceptionResult<InvoiceCheckQueue>();
            if (includeFunction == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "includeFunction Is Null";
                return result;
            }

            // Unlike GetCount, this query is tracked, so loaded entities stay attached to the
            // context behind CmsDbSet.
            var items = CmsDbSet.AsQueryable();
            if (includeFunction != null)
            {
                // The expression is compiled on every call and applied to the set. This lets the
                // caller add Where, OrderBy or Include clauses before ToList sends a single query.
                items = includeFunction.Compile().Invoke(items);
            }

            try
            {
                result.ListItems = items.ToList();
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Only TotalRowCount is filled. A null includeFunction counts the whole table, while a
        /// supplied one counts only what its filters keep.
        /// </summary>
        public ErrorExceptionResult GetCount(Expression<Func<IQueryable<InvoiceCheckQueue>, IQueryable<InvoiceCheckQueue>>> includeFunction)
        {
            var result = new ErrorExceptionResult();

            IQueryable<InvoiceCheckQueue> items = CmsDbSet.AsNoTracking();
            if (includeFunction != null)
            {
                items = includeFunction.Compile().Invoke(items);
            }

            try
            {
                // Count runs inside the try, so a failing query is reported through the result
                // instead of escaping the method.
                result.TotalRowCount = items.Count();
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
            }

            return result;
        }
    }
}
