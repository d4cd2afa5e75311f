/*
 * Reads and updates ProductContent rows through ServiceMsSqlBase, with a HatraDbContext unit of
 * work taken from HatraIocConfig in the constructor. Each method reports bad input, a missing row
 * or a failed save through an ErrorExceptionResult, setting IsSuccess false and ErrorMessage
 * instead of throwing; a missing row also sets ErrorType to KeyNotFound. GetOne returns one row in
 * Item, GetAll returns rows in ListItems, and Edit saves a modified entity.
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
    public class ProductContentService : ServiceMsSqlBase<ProductContent>, IProductContentService
    {
        public ProductContentService() : base(HatraIocConfig.IocConfig.GetInstance<IMsSqlUnitOfWork<HatraDbContext>>())
        {

        }

        public ErrorExceptionResult<ProductContent> GetOne(int entityId)
        {
            ErrorExceptionResult<ProductContent> _result = new ErrorExceptionResult<ProductContent>();

            // This guard stops an id flagged by IsNullOrDefault before the database is queried.
            if (IsNullOrDefault(entityId))
            {
                _result.IsSuccess = false;
                _result.ErrorMessage = "Id Is Null Or Ziro";

                return _result;
            }

            ProductContent productContent = CmsDbSet.AsQueryable().Where(x => x.Id.Equals(entityId)).FirstOrDefault();

            // A null row, or an Id equal to an empty string, null, 0 or ObjectId.Empty, counts as
            // not found with ErrorType KeyNotFound.
            if (productContent == null || productContent.Id.Equals("") || productContent.Id.Equals(null) || productContent.Id.Equals(0) || productContent.Id.Equals(ObjectId.Empty))
            {
                _result.IsSuccess = false;
                _result.ErrorType = CoreInterface.Enums.ResultErrorTypeEnum.KeyNotFound;
                _result.ErrorMessage = "Not Find";

                return _result;
            }

            _result.Item = productContent;

            return _result;
        }

        public ErrorExceptionResult<ProductContent> Edit(ProductContent model)
        {
            ErrorExceptionResult<ProductContent> _result = new ErrorExceptionResult<ProductContent>();

            if (model == null)
            {
                _result.IsSuccess = false;
                _result.ErrorMessage = "model Is Null";

                return _result;
            }

            // The Modified state must be set before SaveChanges so the save covers this entity. A
            // successful save returns a result with no Item.
            EntityStateChangeTo(model, Microsoft.EntityFrameworkCore.EntityState.Modified);

            var _SaveChangesResult = SaveChanges();

            if (!_SaveChangesResult.IsSuccess)
            {
                _SaveChangesResult.HelperErrorExceptionResultInfoCopyto(_result);
            }

            return _result;
        }

        public ErrorExceptionResult<ProductContent> GetAll(Expression<Func<IQueryable<ProductContent>, IQueryable<ProductContent>>> includeFunction)
        {
            ErrorExceptionResult<ProductContent> _result = new ErrorExceptionResult<ProductContent>();

            if (includeFunction == null)
            {
                _result.IsSuccess = false;
                _result.ErrorMessage = "includeFunction Is Null";

                return _result;
            }

            var _CmsDbSet = CmsDbSet.AsQueryable();



            if (includeFunction != null)
            {
                // The caller's expression is compiled each call and applied to the base queryable.
                // For example, q => q returns every product row, and ToList below executes the
                // query.
                _CmsDbSet = includeFunction.Compile().Invoke(_CmsDbSet);
            }


            _result.ListItems = _CmsDbSet.ToList();

            return _result;
        }
    }
}
