/*
 * Reads and updates InvoiceContent rows through ServiceMsSqlBase, whose HatraDbContext unit of
 * work the constructor fetches from HatraIocConfig. Each method returns an ErrorExceptionResult
 * and reports bad input or a missing row through IsSuccess false and an ErrorMessage rather than
 * by throwing; a missing row also sets ErrorType to KeyNotFound. GetOne fills Item, GetAll fills
 * ListItems, and Edit carries only save errors.
 */
using Welledex.FinancialTools.BusinessRepository.Interfaces;
using Welledex.FinancialTools.Core.BaseServices;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.Modules.Hatra.Config;
using Welledex.FinancialTools.Modules.Hatra.DbContext;
using Welledex.FinancialTools.Modules.HatraInterface.Entities;
using Welledex.FinancialTools.Modules.HatraInterface.Interfaces;
using System;
using System.Linq;
using System.Linq.Expressions;
using MongoDB.Bson;

namespace Welledex.FinancialTools.Modules.Hatra.Services
{
    public class InvoiceContentService : ServiceMsSqlBase<InvoiceContent>, IInvoiceContentService
    {
        public InvoiceContentService() : base(HatraIocConfig.IocConfig.GetInstance<IMsSqlUnitOfWork<HatraDbContext>>())
        {

        }

        public ErrorExceptionResult<InvoiceContent> GetOne(int entityId)
        {
            ErrorExceptionResult<InvoiceContent> _result = new ErrorExceptionResult<InvoiceContent>();

            // The id is checked before any query runs, so one flagged by IsNullOrDefault never
            // reaches the database.
            if (IsNullOrDefault(entityId))
            {
                _result.IsSuccess = false;
                _result.ErrorMessage = "Id Is Null Or Ziro";

                return _result;
            }

            InvoiceContent invoiceContent = CmsDbSet.AsQueryable().Where(x => x.Id.Equals(entityId)).FirstOrDefault();

            // A missing row, or one whose Id compares equal to an empty string, null, 0 or
            // ObjectId.Empty, is reported as KeyNotFound.
            if (invoiceContent == null || invoiceContent.Id.Equals("") || invoiceContent.Id.Equals(null) || invoiceContent.Id.Equals(0) || invoiceContent.Id.Equals(ObjectId.Empty))
            {
                _result.IsSuccess = false;
                _result.ErrorType = CoreInterface.Enums.ResultErrorTypeEnum.KeyNotFound;
                _result.ErrorMessage = "Not Find";

                return _result;
            }

            _result.Item = invoiceContent;

            return _result;
        }

        public ErrorExceptionResult<InvoiceContent> Edit(InvoiceContent model)
        {
            ErrorExceptionResult<InvoiceContent> _result = new ErrorExceptionResult<InvoiceContent>();

            if (model == null)
            {
                _result.IsSuccess = false;
                _result.ErrorMessage = "model Is Null";

                return _result;
            }

            // The entity has to be marked Modified before SaveChanges for the save to include it.
            // On success Item stays unset.
            EntityStateChangeTo(model, Microsoft.EntityFrameworkCore.EntityState.Modified);

            var _SaveChangesResult = SaveChanges();

            if (!_SaveChangesResult.IsSuccess)
            {
                _SaveChangesResult.HelperErrorExceptionResultInfoCopyto(_result);
            }

            return _result;
        }

        public ErrorExceptionResult<InvoiceContent> GetAll( Expression<Func<IQueryable<InvoiceContent>, IQueryable<InvoiceContent>>> includeFunction)
        {
            ErrorExceptionResult<InvoiceContent> _result = new ErrorExceptionResult<InvoiceContent>();

            if (includeFunction == null)
            {
                _result.IsSuccess = false;
                _result.ErrorMessage = "includeFunction Is Null";

                return _result;
            }

            var _CmsDbSet = CmsDbSet.AsQueryable();



            if (includeFunction != null)
            {
                // The expression is compiled on every call and applied to the base queryable, so
                // passing q => q loads every row. ToList below is what runs the query.
                _CmsDbSet = includeFunction.Compile().Invoke(_CmsDbSet);
            }


            _result.ListItems = _CmsDbSet.ToList();

            return _result;
        }
    }
}
