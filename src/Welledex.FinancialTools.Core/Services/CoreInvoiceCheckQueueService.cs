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
        public CoreInvoiceCheckQueueService() : base(CoreIocConfig.IocConfig.GetInstance<IMsSqlUnitOfWork<CoreDbContext>>())
        {

        }


        public ErrorExceptionResult DeleteId(Guid id)
        {
            var _Result_Delete = new ErrorExceptionResult<InvoiceCheckQueue>();
            if (IsNullOrDefault(id))
            {
                _Result_Delete.IsSuccess = false;
                _Result_Delete.ErrorMessage = "Id Is Null Or Ziro";
                return _Result_Delete;
            }

            var taxCategory = CmsDbSet.AsNoTracking().Where(x => x.Id.Equals(id)).FirstOrDefault();
            if (taxCategory == null || taxCategory.Id.Equals("") || taxCategory.Id.Equals(null) || taxCategory.Id.Equals(0) || taxCategory.Id.Equals(ObjectId.Empty))
            {
                _Result_Delete.IsSuccess = false;
                _Result_Delete.ErrorType = ResultErrorTypeEnum.NotFoundData;
                _Result_Delete.ErrorMessage = "Not Find";
                return _Result_Delete;
            }

            try
            {
                CmsDbSet.Remove(taxCategory);

            }
            catch (Exception ex)
            {
                _Result_Delete.IsSuccess = false;
                _Result_Delete.ErrorMessage = ex.Message;
            }

            try
            {

                var _saveChangell = SaveChanges();
                if (!_saveChangell.IsSuccess)
                {
                    _saveChangell.HelperErrorExceptionResultInfoCopyto(_Result_Delete);
                }


            }
            catch (Exception ex)
            {
                _Result_Delete.IsSuccess = false;
                _Result_Delete.ErrorMessage = ex.Message;
                return _Result_Delete;
            }

            return _Result_Delete;
        }

        public ErrorExceptionResult DeleteInvoiceId(long invoiceId)
        {
            var _Result_Delete = new ErrorExceptionResult<InvoiceCheckQueue>();
            if (IsNullOrDefault(invoiceId))
            {
                _Result_Delete.IsSuccess = false;
                _Result_Delete.ErrorMessage = "Id Is Null Or Ziro";
                return _Result_Delete;
            }

            var taxCategory = CmsDbSet.AsNoTracking().Where(x => x.InvoiceId.Equals(invoiceId)).OrderByDescending(x => x.Id).FirstOrDefault();
            if (taxCategory == null || taxCategory.Id.Equals("") || taxCategory.Id.Equals(null) || taxCategory.Id.Equals(0) || taxCategory.Id.Equals(ObjectId.Empty))
            {
                _Result_Delete.IsSuccess = false;
                _Result_Delete.ErrorType = ResultErrorTypeEnum.NotFoundData;
                _Result_Delete.ErrorMessage = "Not Find";
                return _Result_Delete;
            }

            try
            {
                CmsDbSet.Remove(taxCategory);

            }
            catch (Exception ex)
            {
                _Result_Delete.IsSuccess = false;
                _Result_Delete.ErrorMessage = ex.Message;
            }

            try
            {

                var _saveChangell = SaveChanges();
                if (!_saveChangell.IsSuccess)
                {
                    _saveChangell.HelperErrorExceptionResultInfoCopyto(_Result_Delete);
                }


            }
            catch (Exception ex)
            {
                _Result_Delete.IsSuccess = false;
                _Result_Delete.ErrorMessage = ex.Message;
                return _Result_Delete;
            }

            return _Result_Delete;
        }

        public ErrorExceptionResult DeleteExpired()
        {
            var _response = new ErrorExceptionResult<InvoiceCheckQueue>();


            var Data = CmsDbSet.AsNoTracking().Where(x => x.CreateDateTime < DateTime.UtcNow.AddMinutes(-10));

            try
            {
                CmsDbSet.RemoveRange(Data);

            }
            catch (Exception ex)
            {
                _response.IsSuccess = false;
                _response.ErrorMessage = ex.Message;
            }

            try
            {

                var _saveChangell = SaveChanges();
                if (!_saveChangell.IsSuccess)
                {
                    _saveChangell.HelperErrorExceptionResultInfoCopyto(_response);
                }


            }
            catch (Exception ex)
            {
                _response.IsSuccess = false;
                _response.ErrorMessage = ex.Message;
                return _response;
            }

            return _response;
        }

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
                var _saveChangell = SaveChanges();
                if (!_saveChangell.IsSuccess)
                {
                    _saveChangell.HelperErrorExceptionResultInfoCopyto(result);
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
                var _saveChangell = SaveChanges();
                if (!_saveChangell.IsSuccess)
                {
                    _saveChangell.HelperErrorExceptionResultInfoCopyto(result);
                }
                else
                {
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

        public ErrorExceptionResult<InvoiceCheckQueue> GetAll(Expression<Func<IQueryable<InvoiceCheckQueue>, IQueryable<InvoiceCheckQueue>>> includeFunction)
        {
            var result = new ErrorExceptionResult<InvoiceCheckQueue>();
            if (includeFunction == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "includeFunction Is Null";
                return result;
            }

            var _CmsDbSet = CmsDbSet.AsQueryable();
            if (includeFunction != null)
            {
                _CmsDbSet = includeFunction.Compile().Invoke(_CmsDbSet);
            }

            try
            {
                result.ListItems = _CmsDbSet.ToList();
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        public ErrorExceptionResult GetCount(Expression<Func<IQueryable<InvoiceCheckQueue>, IQueryable<InvoiceCheckQueue>>> includeFunction)
        {
            var result = new ErrorExceptionResult();

            IQueryable<InvoiceCheckQueue> CmsDbSetNoTracking = CmsDbSet.AsNoTracking();
            if (includeFunction != null)
            {
                CmsDbSetNoTracking = includeFunction.Compile().Invoke(CmsDbSetNoTracking);
            }

            try
            {
                result.TotalRowCount = CmsDbSetNoTracking.Count();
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
