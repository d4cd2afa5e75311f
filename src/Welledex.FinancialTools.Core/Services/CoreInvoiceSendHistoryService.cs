/*
 * Provides lookup, insert, update, listing and counting for invoice send-history records through
 * an Entity Framework set inherited from a SQL service base. Each method builds a fresh
 * ErrorExceptionResult and refuses a missing argument before querying. Failures are reported
 * through IsSuccess and ErrorMessage, and lookups that find nothing also set ErrorType to NotFind.
 * Add and Edit stage changes on the context, then call the base SaveChanges and copy its error
 * details into the result when it reports failure. GetAll and GetCount let the caller shape the
 * query by passing a function over the queryable.
 */
using Microsoft.EntityFrameworkCore;
using MongoDB.Bson;
using Welledex.FinancialTools.Core.BaseServices;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Welledex.FinancialTools.Core.Services
{
  

    public class CoreInvoiceSendHistoryService : ServiceMsSqlBase<InvoiceSendHistory>, ICoreInvoiceSendHistoryService
    {
        /// <summary>
        /// The parameterless constructor resolves the CoreDbContext unit of work from the core IoC
        /// container and passes it to the base class, so callers supply no dependencies.
        /// </summary>
        public CoreInvoiceSendHistoryService() : base(CoreIocConfig.IocConfig.GetInstance<BusinessRepository.Interfaces.IMsSqlUnitOfWork<DbContext.CoreDbContext>>())
        {

        }
        public ErrorExceptionResult<InvoiceSendHistory> GetOneByInvoiceId(long invoiceId)
        {

            ErrorExceptionResult<InvoiceSendHistory> result = new ErrorExceptionResult<InvoiceSendHistory>();

            // This rejection leaves ErrorType unset, unlike the not-found branch below, so a
            // caller can tell a bad argument from a missing record by ErrorType.
            if (IsNullOrDefault(invoiceId))
            {
                result.IsSuccess = false;
                result.ErrorMessage = "Id Is Null Or Ziro";
                return result;
            }

            // If several histories share the invoice id, ordering by Id descending makes
            // FirstOrDefault return the highest one; for rows with Id 4 and 9 it returns 9.
            var item = CmsDbSet.AsQueryable().Where(x => x.InvoiceId.Equals(invoiceId)).OrderByDescending(x => x.Id).FirstOrDefault();

            // A record counts as not found when the query returns null or when its Id equals one
            // of the listed empty values; every such case returns NotFind with Item left unset.
            if (item == null || item.Id.Equals("") || item.Id.Equals(null) || item.Id.Equals(0) || item.Id.Equals(ObjectId.Empty))
            {
                result.IsSuccess = false;
                result.ErrorType = CoreInterface.Enums.ResultErrorTypeEnum.NotFind;
                result.ErrorMessage = "Not Find";
                return result;
            }

            result.Item = item;

            return result;

        }
        public ErrorExceptionResult<InvoiceSendHistory> GetOneByReferenceNumber(string referenceNumber)
        {

            ErrorExceptionResult<InvoiceSendHistory> result = new ErrorExceptionResult<InvoiceSendHistory>();

            if (IsNullOrDefault(referenceNumber))
            {
                result.IsSuccess = false;
                result.ErrorMessage = "Reference Number Is Null";
                return result;
            }

            // No ordering is applied here, unlike the invoice lookup, so if more than one record
            // held the same reference number, which one is returned depends on the database.
            var item = CmsDbSet.AsQueryable().Where(x => x.ReferenceNumber.Equals(referenceNumber)).FirstOrDefault();


            if (item == null || item.Id.Equals("") || item.Id.Equals(null) || item.Id.Equals(0) || item.Id.Equals(ObjectId.Empty))
            {
                result.IsSuccess = false;
                result.ErrorType = CoreInterface.Enums.ResultErrorTypeEnum.NotFind;
                result.ErrorMessage = "Not Find";
                return result;
            }

            result.Item = item;

            return result;
        }
        public ErrorExceptionResult<InvoiceSendHistory> GetOneByUid(string uid)
        {


            ErrorExceptionResult<InvoiceSendHistory> result = new ErrorExceptionResult<InvoiceSendHistory>();

            if (IsNullOrDefault(uid))
            {
                result.IsSuccess = false;
                result.ErrorMessage = "Uid Is Null";
                return result;
            }

            var item = CmsDbSet.AsQueryable().Where(x => x.Uid.Equals(uid)).FirstOrDefault();


            if (item == null || item.Id.Equals("") || item.Id.Equals(null) || item.Id.Equals(0) || item.Id.Equals(ObjectId.Empty))
            {
                result.IsSuccess = false;
                result.ErrorType = CoreInterface.Enums.ResultErrorTypeEnum.NotFind;
                result.ErrorMessage = "Not Find";
                return result;
            }

            result.Item = item;

            return result;

        }
        public ErrorExceptionResult<InvoiceSendHistory> Edit(InvoiceSendHistory model)
        {

            var result = new ErrorExceptionResult<InvoiceSendHistory>();
            if (model == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "model Is Null";
                return result;
            }

            // The stored row is loaded by the model's Id and becomes the tracked entity; the model
            // itself is only a source of values.
            InvoiceSendHistory item = CmsDbSet.AsQueryable().FirstOrDefault(x => x.Id == model.Id);

            if (item == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "item Not Find";
                return result;
            }

            // These twelve names are passed to Context.Update together with the loaded item and
            // the incoming model, so a new column that Edit should write must be added to this
            // list.
            var fieldsInfo = new List<string>();

            fieldsInfo.Add("Uid");
            fieldsInfo.Add("ReferenceNumber");
            fieldsInfo.Add("ErrorsJson");
            fieldsInfo.Add("InvoiceSerialNumber");
            fieldsInfo.Add("InvoiceId");
            fieldsInfo.Add("InvoiceStiId");
            fieldsInfo.Add("Type");
            fieldsInfo.Add("Status");
            fieldsInfo.Add("InvoiceJson");
            fieldsInfo.Add("ResultJson");
            fieldsInfo.Add("TaxId");
            fieldsInfo.Add("IrTaxId");

            // The item is set to Modified before the values are copied and before SaveChanges
            // runs, so the save treats it as an update.
            EntityStateChangeTo(item, Microsoft.EntityFrameworkCore.EntityState.Modified);
            this.Context.Update<InvoiceSendHistory>(item, model, fieldsInfo);
            // Item is assigned before saving, so the returned result carries the item on every
            // path after this point, including a failed save or a thrown exception.
            result.Item = item;


            try
            {
                var dbResult = SaveChanges();

                if (!dbResult.IsSuccess)
                {
                    // A failure that SaveChanges returns rather than throws is copied into result
                    // by this helper.
                    dbResult.HelperErrorExceptionResultInfoCopyto(result);
                }

            }
            catch (Exception e)
            {


                result.IsSuccess = false;
                result.ErrorMessage = e.Message;
                return result;
            }


            return result;


        }
        public ErrorExceptionResult<InvoiceSendHistory> Add(InvoiceSendHistory model)
        {


            ErrorExceptionResult<InvoiceSendHistory> result = new ErrorExceptionResult<InvoiceSendHistory>();

            if (model == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "model Is Null";
                return result;
            }

            // The model is staged on the set, but result.Item is assigned only after a successful
            // save, unlike Edit.
            CmsDbSet.Add(model);

            try
            {

                var dbResult = SaveChanges();

                if (!dbResult.IsSuccess)
                {
                    dbResult.HelperErrorExceptionResultInfoCopyto(result);
                }
                else
                {
                    result.Item = model;
                }


            }
            catch (Exception e)
            {

                result.IsSuccess = false;
                result.ErrorMessage = e.Message;
                return result;

            }

            return result;
        }
        public ErrorExceptionResult<InvoiceSendHistory> GetAll(Expression<Func<IQueryable<InvoiceSendHistory>, IQueryable<InvoiceSendHistory>>> includeFunction)
        {


            ErrorExceptionResult<InvoiceSendHistory> result = new ErrorExceptionResult<InvoiceSendHistory>();

            // GetAll requires a shaping function, whereas GetCount counts the whole set when none
            // is given.
            if (includeFunction == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "includeFunction Is Null";
                return result;
            }

            IQueryable<InvoiceSendHistory> query = CmsDbSet.AsQueryable();

            if (includeFunction != null)
            {
                // The expression is compiled on every call and applied to the queryable, so the
                // Where, Include or OrderBy calls it composes run as part of the ToList below.
                query = includeFunction.Compile()(query);
            }

            try
            {
                // The query executes here, inside the try, so a database error becomes
                // ErrorMessage instead of propagating.
                result.ListItems = query.ToList();
            }
            catch (Exception e)
            {

                result.IsSuccess = false;
                result.ErrorMessage = e.Message;
            }

            return result;

        }
        public ErrorExceptionResult GetCount(Expression<Func<IQueryable<InvoiceSendHistory>, IQueryable<InvoiceSendHistory>>> includeFunction)
        {
            ErrorExceptionResult result = new ErrorExceptionResult();

            // AsNoTracking is used because only a number is read; passing q => q.Where(x =>
            // x.InvoiceId == 5) counts the histories of invoice 5, and passing null counts every
            // row.
            IQueryable<InvoiceSendHistory> query = this.CmsDbSet.AsNoTracking();

            if (includeFunction != null)
            {
                query = includeFunction.Compile()(query);
            }

            try
            {
                // Only TotalRowCount is filled, and a failure leaves it unassigned while setting
                // IsSuccess to false.
                result.TotalRowCount = query.Count();
            }
            catch (Exception e)
            {

                result.IsSuccess = false;
                result.ErrorMessage = e.Message;
            }

            return result;
        }
    }
}
