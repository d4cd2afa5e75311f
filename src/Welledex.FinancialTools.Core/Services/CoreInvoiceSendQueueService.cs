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
            var resultErro = new ErrorExceptionResult<InvoiceSendQueue>();
            if (IsNullOrDefault(id))
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = "Id Is Null Or Ziro";
                return resultErro;
            }
            InvoiceSendQueue model = CmsDbSet.AsNoTracking().Where(x => x.Id.Equals(id)).FirstOrDefault();
            if (model == null || model.Id.Equals("") || model.Id.Equals(null) || model.Id.Equals(0) || model.Id.Equals(ObjectId.Empty))
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorType = ResultErrorTypeEnum.NotFind;
                resultErro.ErrorMessage = "Not Find";
                return resultErro;
            }
            try
            {
                CmsDbSet.Remove(model);

            }
            catch (Exception e1)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e1.Message;
            }
            try
            {
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(resultErro);
                    return resultErro;
                }
            }
            catch (Exception e2)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e2.Message;
                return resultErro;
            }

            return resultErro;
        }
        /// <summary>
        /// DeleteInvoiceId
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <returns></returns>
        public ErrorExceptionResult DeleteInvoiceId(long invoiceId)
        {
            var resultErro = new ErrorExceptionResult<InvoiceSendQueue>();
            if (IsNullOrDefault(invoiceId))
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = "Id Is Null Or Ziro";
                return resultErro;
            }
            InvoiceSendQueue model = CmsDbSet.AsNoTracking().Where(x => x.InvoiceId.Equals(invoiceId)).FirstOrDefault();
            if (model == null || model.Id.Equals("") || model.Id.Equals(null) || model.Id.Equals(0) || model.Id.Equals(ObjectId.Empty))
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorType = ResultErrorTypeEnum.NotFind;
                resultErro.ErrorMessage = "Not Find";
                return resultErro;
            }
            try
            {
                CmsDbSet.Remove(model);

            }
            catch (Exception e1)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e1.Message;
            }
            try
            {
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(resultErro);
                    return resultErro;
                }
            }
            catch (Exception e2)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e2.Message;
                return resultErro;
            }

            return resultErro;
        }
        #endregion
        #region DeleteExpired

        public ErrorExceptionResult DeleteExpired()
        {
            var resultErro = new ErrorExceptionResult<InvoiceCheckQueue>();

            var modelToRemove = CmsDbSet.AsNoTracking().Where(x => x.CreateDateTime < DateTime.UtcNow.AddMinutes(-30));

            try
            {
                CmsDbSet.RemoveRange(modelToRemove);

            }
            catch (Exception e1)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e1.Message;
            }
            try
            {
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(resultErro);
                    return resultErro;
                }
            }
            catch (Exception e2)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e2.Message;
                return resultErro;
            }

            return resultErro;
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
            var resultErro = new ErrorExceptionResult<InvoiceSendQueue>();
            if (model == null)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = "model Is Null";
                return resultErro;
            }
            try
            {
                CmsDbSet.Add(model);

            }
            catch (Exception e1)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e1.Message;
                return resultErro;
            }
            try
            {
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(resultErro);
                    return resultErro;
                }
                else
                {
                    resultErro.Item = model;
                }
            }
            catch (Exception e2)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e2.Message;
                return resultErro;
            }

            return resultErro;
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
            var resultErro = new ErrorExceptionResult<InvoiceSendQueue>();
            if (model == null)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = "model Is Null";
                return resultErro;
            }
            try
            {
                model = model.Where(x => CmsDbSet.Select(y => y.InvoiceId).All(l => l != x.InvoiceId)).ToList();

                CmsDbSet.AddRange(model);
            }
            catch (Exception e1)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e1.Message;
                return resultErro;
            }
            try
            {
                var saveResult = SaveChanges();
                if (!saveResult.IsSuccess)
                {
                    saveResult.HelperErrorExceptionResultInfoCopyto(resultErro);
                    return resultErro;
                }
                else
                {
                    resultErro.ListItems = CmsDbSet.Where(x => x.KeyLock == KeyLock).ToList();
                }
            }
            catch (Exception e2)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e2.Message;
                return resultErro;
            }

            return resultErro;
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
            var resultErro = new ErrorExceptionResult<InvoiceSendQueue>();
            if (includeFunction == null)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = "includeFunction Is Null";
                return resultErro;
            }
            IQueryable<InvoiceSendQueue> items = CmsDbSet.AsQueryable();
            if (includeFunction != null)
            {
                items = includeFunction.Compile().Invoke(items);
            }

            try
            {
                resultErro.ListItems = items.ToList();
            }
            catch (Exception e1)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e1.Message;
            }
            return resultErro;
        }
        #endregion
        #region GetCount
        /// <summary>
        /// GetCount
        /// </summary>
        /// <returns></returns>
        public ErrorExceptionResult GetCount(Expression<Func<IQueryable<InvoiceSendQueue>, IQueryable<InvoiceSendQueue>>> includeFunction)
        {
            var resultErro = new ErrorExceptionResult();
            IQueryable<InvoiceSendQueue> items = CmsDbSet.AsNoTracking();
            if (includeFunction != null)
            {
                items = includeFunction.Compile().Invoke(items);
            }

            try
            {
                resultErro.TotalRowCount = items.Count();
            }
            catch (Exception e1)
            {
                resultErro.IsSuccess = false;
                resultErro.ErrorMessage = e1.Message;
            }
            return resultErro;
        }
        #endregion


        #endregion
    }
}
