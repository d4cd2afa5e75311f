/*
 * Keeps queued invoice-send rows in a SQL database through Entity Framework Core, using the base
 * class's CmsDbSet and SaveChanges. Each method builds an ErrorExceptionResult and checks its
 * input. It then stages the change on the set and calls SaveChanges. A failed save or a thrown
 * exception is reported on the result rather than rethrown. Deletes read the row without tracking
 * and then remove it, DeleteExpired clears rows older than thirty minutes, and the batch Add skips
 * invoices already queued. The read methods apply a caller-supplied query-shaping expression
 * before the query runs.
 */
using Microsoft.EntityFrameworkCore;
using MongoDB.Bson;
using Welledex.FinancialTools.Core.BaseServices;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.DbContext;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Welledex.FinancialTools.Core.Services
{
    public class CoreInvoiceSendQueueService : ServiceMsSqlBase<InvoiceSendQueue>, ICoreInvoiceSendQueueService
    {

        /// <summary>
        /// The unit of work is taken from the static IoC container, so that container must be
        /// configured before this service is constructed.
        /// </summary>
        public CoreInvoiceSendQueueService() : base(CoreIocConfig.IocConfig.GetInstance<BusinessRepository.Interfaces.IMsSqlUnitOfWork<CoreDbContext>>()) { }
        #region Use


        #region Delete
        /// <summary>
        /// DeleteId
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ErrorExceptionResult DeleteId(Guid id)
        {
            var result = new ErrorExceptionResult<InvoiceSendQueue>();
            // A rejected id returns here with only ErrorMessage set; ErrorType stays unset, unlike
            // the NotFind case below.
            if (IsNullOrDefault(id))
            {
                result.IsSuccess = false;
                result.ErrorMessage = "Id Is Null Or Ziro";
                return result;
            }
            // The row is read untracked; EF Core's Remove then attaches it and marks it Deleted,
            // so the delete happens when SaveChanges runs.
            InvoiceSendQueue model = CmsDbSet.AsNoTracking().Where(x => x.Id.Equals(id)).FirstOrDefault();
            // A lookup that finds no row returns NotFind and leaves the set and database
            // untouched.
            if (model == null || model.Id.Equals("") || model.Id.Equals(null) || model.Id.Equals(0) || model.Id.Equals(ObjectId.Empty))
            {
                result.IsSuccess = false;
                result.ErrorType = ResultErrorTypeEnum.NotFind;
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
            // SaveChanges runs here even when Remove threw above; in that case the earlier catch
            // has already recorded the error on result.
            try
            {
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    // When the save reports failure, its error details are copied onto result
                    // through HelperErrorExceptionResultInfoCopyto before returning.
                    saveResult.HelperErrorExceptionResultInfoCopyto(result);
                    return result;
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
        /// DeleteInvoiceId
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <returns></returns>
        public ErrorExceptionResult DeleteInvoiceId(long invoiceId)
        {
            var result = new ErrorExceptionResult<InvoiceSendQueue>();
            if (IsNullOrDefault(invoiceId))
            {
                result.IsSuccess = false;
                result.ErrorMessage = "Id Is Null Or Ziro";
                return result;
            }
            // FirstOrDefault takes one match only, so if several queue rows share this invoice id,
            // a single call deletes just one of them.
            InvoiceSendQueue model = CmsDbSet.AsNoTracking().Where(x => x.InvoiceId.Equals(invoiceId)).FirstOrDefault();
            if (model == null || model.Id.Equals("") || model.Id.Equals(null) || model.Id.Equals(0) || model.Id.Equals(ObjectId.Empty))
            {
                result.IsSuccess = false;
                result.ErrorType = ResultErrorTypeEnum.NotFind;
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
                    return result;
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
        #endregion
        #region DeleteExpired

        public ErrorExceptionResult DeleteExpired()
        {
            var result = new ErrorExceptionResult<InvoiceCheckQueue>();

            // The query is deferred and runs when RemoveRange enumerates it. Example: at 12:00 UTC
            // every row created before 11:30 is removed. The cutoff uses UtcNow, so CreateDateTime
            // must hold UTC values for the thirty-minute window to be right.
            var modelToRemove = CmsDbSet.AsNoTracking().Where(x => x.CreateDateTime < DateTime.UtcNow.AddMinutes(-30));

            // If nothing has expired, RemoveRange stages nothing and SaveChanges still runs.
            try
            {
                CmsDbSet.RemoveRange(modelToRemove);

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
                    return result;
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
        #endregion

        #region Add

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public ErrorExceptionResult<InvoiceSendQueue> Add(InvoiceSendQueue model)
        {
            var result = new ErrorExceptionResult<InvoiceSendQueue>();
            if (model == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "model Is Null";
                return result;
            }
            try
            {
                // The entity is only staged here, and nothing reaches the database until
                // SaveChanges below.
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
                    return result;
                }
                else
                {
                    // After a successful save, the same instance is returned, carrying any key
                    // values the database generated.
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
        #endregion
        #region AddRange

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public ErrorExceptionResult<InvoiceSendQueue> Add(List<InvoiceSendQueue> model, Guid KeyLock)
        {
            var result = new ErrorExceptionResult<InvoiceSendQueue>();
            if (model == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "model Is Null";
                return result;
            }
            try
            {
                // An incoming item is kept only if no stored row already has its InvoiceId.
                // Example: the queue holds invoices 5 and 7 and the list has 5 and 6, so only 6 is
                // added. Duplicates inside the incoming list itself are not filtered. The Where
                // runs in memory, so the stored-id check is evaluated for each incoming item.
                model = model.Where(x => CmsDbSet.Select(y => y.InvoiceId).All(l => l != x.InvoiceId)).ToList();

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
                    return result;
                }
                else
                {
                    // The returned list holds every stored row carrying this KeyLock. That can
                    // include rows saved by earlier calls with the same key. Items filtered out
                    // above appear only if a row with that key already exists.
                    result.ListItems = CmsDbSet.Where(x => x.KeyLock == KeyLock).ToList();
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
        #endregion
        #endregion
        #region Not Use

        #region GetAll
        /// <summary>
        /// GetAll
        /// </summary>
        /// <returns></returns>
        public ErrorExceptionResult<InvoiceSendQueue> GetAll(Expression<Func<IQueryable<InvoiceSendQueue>, IQueryable<InvoiceSendQueue>>> includeFunction)
        {
            var result = new ErrorExceptionResult<InvoiceSendQueue>();
            if (includeFunction == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "includeFunction Is Null";
                return result;
            }
            // This query is tracked, unlike GetCount's, so returned entities are attached to the
            // context.
            IQueryable<InvoiceSendQueue> items = CmsDbSet.AsQueryable();
            if (includeFunction != null)
            {
                // The expression is compiled on every call and applied to the queryable. This lets
                // the caller add Include, Where or ordering before ToList runs the query.
                items = includeFunction.Compile().Invoke(items);
            }

            try
            {
                // The query executes here, so translation or database errors are caught and
                // reported on the result.
                result.ListItems = items.ToList();
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        #endregion
        #region GetCount
        /// <summary>
        /// GetCount
        /// </summary>
        /// <returns></returns>
        public ErrorExceptionResult GetCount(Expression<Func<IQueryable<InvoiceSendQueue>, IQueryable<InvoiceSendQueue>>> includeFunction)
        {
            var result = new ErrorExceptionResult();
            // Here a null includeFunction is allowed, and then every row in the set is counted.
            IQueryable<InvoiceSendQueue> items = CmsDbSet.AsNoTracking();
            if (includeFunction != null)
            {
                items = includeFunction.Compile().Invoke(items);
            }

            try
            {
                // Count runs in the database, and on error TotalRowCount keeps its default while
                // IsSuccess and ErrorMessage report the failure.
                result.TotalRowCount = items.Count();
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        #endregion


        #endregion
    }
}
