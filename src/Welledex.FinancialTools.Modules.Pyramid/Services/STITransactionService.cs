/*
 * Reads and writes STITransaction rows through the Entity Framework set from the base service, and
 * runs stored procedures that fill invoice models from raw data readers. Every method reports its
 * outcome in an ErrorExceptionResult instead of throwing, with IsSuccess false and a message on
 * failure. The stored procedure methods work on the context's own connection: they open it only if
 * it is closed and close it again after reading. Reader columns are mapped by MapperDataReader,
 * and any cast errors it gathers are copied into the result's errors.
 */
using Microsoft.EntityFrameworkCore;
using Welledex.FinancialTools.Core.BaseServices;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.Poco;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.Pyramid.DbContext;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace Welledex.FinancialTools.Modules.Pyramid.Services
{
	public class STITransactionService : ServiceMsSqlBase<STITransaction>, ISTITransactionService
	{
		/// <summary>
		/// The unit of work for PyramidDbContext is resolved from the module's IoC container, so
		/// the service has no constructor parameters.
		/// </summary>
		public STITransactionService() : base(PyramidIocConfig.IocConfig.GetInstance<BusinessRepository.Interfaces.IMsSqlUnitOfWork<PyramidDbContext>>())
		{
		}

		public ErrorExceptionResult GetCount(Expression<Func<IQueryable<STITransaction>, IQueryable<STITransaction>>> includeFunction)
		{
			var result = new ErrorExceptionResult();

			// The count runs on a no-tracking query, and only Count sits inside the try, so
			// failures while querying the database become IsSuccess false.
			var query = CmsDbSet.AsNoTracking();

			if (includeFunction != null)
			{
				query = includeFunction.Compile().Invoke(query);
			}
			try
			{
				result.TotalRowCount = query.Count();
			}
			catch (Exception ex)
			{
				result.IsSuccess = false;
				result.ErrorMessage = ex.Message;
			}

			return result;
		}

		public ErrorExceptionResult<List<STITransaction>> GetAll(int? status, int? type, DateTime? fromDate, DateTime? toDate)
		{
			var result = new ErrorExceptionResult<List<STITransaction>>();

			// A null filter turns its condition off, and both date bounds are inclusive. For
			// example, status null, type 2 and fromDate only returns every row of type 2 created
			// on or after fromDate, whatever its status.
			var query = CmsDbSet.AsQueryable().Where(x => (x.Status == status || status == null) && (x.Type == type || type == null)
			 && (x.CreatedOn >= fromDate || fromDate == null) && (x.CreatedOn <= toDate || toDate == null));

			result.Item = query.ToList();

			return result;
		}

		public ErrorExceptionResult BulkInsert(List<(long invoiceId, short type)> transactions)
		{
			try
			{
				// Select is lazy, so each CreatedOn is read from DateTime.Now when AddRange
				// enumerates the sequence. All rows are added before a single save.
				var stiTransactions = transactions.Select(x => new STITransaction()
				{
					InvoiceId = x.invoiceId,
					Type = x.type,
					CreatedOn = DateTime.Now
				});

				CmsDbSet.AddRange(stiTransactions);

				Context.SaveChanges(false);
				return new ErrorExceptionResult();
			}
			catch (Exception ex)
			{
				return new ErrorExceptionResult() { IsSuccess = false, ErrorType = ResultErrorTypeEnum.Exception, ErrorMessage = ex.Message };
			}
		}

		public ErrorExceptionResult<STITransaction> GetOneById(Guid entityId)
		{
			var result = new ErrorExceptionResult<STITransaction>();

			// An id rejected by IsNullOrDefault returns at once with IsSuccess false and no
			// ErrorType, without querying the database.
			if (IsNullOrDefault(entityId))
			{
				result.IsSuccess = false;
				result.ErrorMessage = "Id Is Null Or Ziro";

				return result;
			}

			var _item = CmsDbSet.AsQueryable().Where(x => x.Id == entityId)
				.FirstOrDefault();

			// Only the first matching row is used. A missing row gives the NotFind error type, so
			// callers can tell it apart from a bad id.
			if (_item == null || _item.Id.Equals("") || _item.Id.Equals(null) || _item.Id.Equals(0) || _item.Id.Equals(Guid.Empty))
			{
				result.IsSuccess = false;
				result.ErrorType = ResultErrorTypeEnum.NotFind;
				result.ErrorMessage = "Not Find";

				return result;
			}

			result.Item = _item;

			return result;
		}
		public ErrorExceptionResult<STITransaction> GetOneByInvoiceId(long invoiceId)
		{
			var result = new ErrorExceptionResult<STITransaction>();

			if (IsNullOrDefault(invoiceId))
			{
				result.IsSuccess = false;
				result.ErrorMessage = "Id Is Null Or Ziro";

				return result;
			}

			try
			{

				// Lookup errors land in the catch, which also marks them NotFind, so a database
				// error and a missing invoice share that error type here.
				var _item = CmsDbSet.AsQueryable().Where(x => x.InvoiceId == invoiceId)
					.FirstOrDefault();

				if (_item == null || _item.Id.Equals("") || _item.Id.Equals(null) || _item.Id.Equals(0) || _item.Id.Equals(Guid.Empty))
				{
					result.IsSuccess = false;
					result.ErrorType = ResultErrorTypeEnum.NotFind;
					result.ErrorMessage = "Not Find";

					return result;
				}

				result.Item = _item;
			}
			catch (Exception ex)
			{
				result.IsSuccess = false;
				result.ErrorMessage = ex.Message;
				result.ErrorType = ResultErrorTypeEnum.NotFind;
			}
			return result;
		}

		public ErrorExceptionResult<STITransaction> Edit(STITransaction model)
		{
			var result = new ErrorExceptionResult<STITransaction>();

			if (model == null)
			{
				result.IsSuccess = false;
				result.ErrorMessage = "model Is Null";

				return result;
			}
			var _item = CmsDbSet.AsQueryable().FirstOrDefault(x => x.Id == model.Id);

			if (_item == null)
			{
				result.IsSuccess = false;
				result.ErrorMessage = "item Not Find";

				return result;
			}
			// These property names are passed to Context.Update along with the stored entity and
			// the incoming model.
			var exceptEdit = new List<string>();
			exceptEdit.Add("JsonResult");
			exceptEdit.Add("ErrorCode");
			exceptEdit.Add("ResultMessage");
			exceptEdit.Add("Status");

			// The stamp is set on the incoming model, not on the stored entity, so it reaches the
			// entity only through the Context.Update call.
			model.ResultDate = DateTime.Now;

			EntityStateChangeTo(_item, EntityState.Modified);
			Context.Update(_item, model, exceptEdit);
			result.Item = _item;

			// A failed save copies its error info into the result and logs a warning, but
			// result.Item still holds the modified entity.
			var editResult = SaveChanges();

			if (editResult.IsSuccess == false)
			{
				editResult.HelperErrorExceptionResultInfoCopyto(result);

				PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
			}

			return result;
		}

		public ErrorExceptionResult<STITransaction> GetAll(Expression<Func<IQueryable<STITransaction>, IQueryable<STITransaction>>> includeFunction)
		{
			var result = new ErrorExceptionResult<STITransaction>();

			if (includeFunction == null)
			{
				result.IsSuccess = false;
				result.ErrorMessage = "includeFunction Is Null";

				return result;
			}

			var query = CmsDbSet.AsQueryable();

			if (includeFunction != null)
			{
				query = includeFunction.Compile().Invoke(query);
			}
			// Rows go into ListItems, not Item, and the query keeps change tracking on.
			result.ListItems = query.ToList();

			return result;
		}

		public ErrorExceptionResult<InvoiceDtoModel> GetInvoiceDetailById(long entityId, int type)
		{
			var result = new ErrorExceptionResult<InvoiceDtoModel>();

			if (IsNullOrDefault(entityId))
			{
				result.IsSuccess = false;
				result.ErrorMessage = "Id Is Null Or Ziro";

				return result;
			}
			try
			{ 
				var dbConnection = Context.GetDbContext.Database.GetDbConnection();
				var dbCommand = dbConnection.CreateCommand();
				// Types 0 and 1 call STIGetInfo, and every other value calls STIGetInfoAcc. For
				// example, 2, 5 or -1 all use STIGetInfoAcc.
				dbCommand.CommandText = type switch
				{
					0 or 1 => "dbo.STIGetInfo",
					2 => "dbo.STIGetInfoAcc",
					_ => "dbo.STIGetInfoAcc",
				};
				dbCommand.CommandType = CommandType.StoredProcedure;
				var invoiceId = dbCommand.CreateParameter();
				invoiceId.ParameterName = "@FactorId";
				invoiceId.Value = entityId;

				dbCommand.Parameters.Add(invoiceId);

				if (dbConnection.State != ConnectionState.Open)
					dbConnection.Open();
				// The counter i runs across all three result sets, so the error keys stay numbered
				// in sequence, such as "i: 0 Amount", then "i: 1 Date".
				int i = 0;

				MapperDataReader mapper = new MapperDataReader();
				using (var reader = dbCommand.ExecuteReader())
				{
					// The procedure returns up to three result sets in a fixed order: header,
					// bodies, payments. NextResult moves to the next set whether or not the
					// current one had rows. Only the first header row is kept.
					if (reader.HasRows)
					{
						result.Item.Header = mapper.DataReaderMapToList<InvoiceHeaderDtoModel>(reader).FirstOrDefault();

						foreach (var castItem in mapper.CastErrors)
						{
							result.errors.Add($"i: {i++} " + castItem.CastPropName, new List<string> { castItem.CastError.Message });
						}
					}

					reader.NextResult();
					if (reader.HasRows)
					{
						result.Item.Bodys = mapper.DataReaderMapToList<InvoiceBodyDtoModel>(reader).ToList();

						foreach (var castItem in mapper.CastErrors)
						{
							result.errors.Add($"i: {i++} " + castItem.CastPropName, new List<string> { castItem.CastError.Message });
						}
					}

					reader.NextResult();

					if (reader.HasRows)
					{
						result.Item.Payments = mapper.DataReaderMapToList<InvoicePaymentDtoModel>(reader).ToList();

						foreach (var castItem in mapper.CastErrors)
						{
							result.errors.Add($"i: {i++} " + castItem.CastPropName, new List<string> { castItem.CastError.Message });
						}
					}
					// After all sets are read, the mapper's cast errors are also logged as JSON,
					// tagged with the id and the type.
					if (mapper.CastErrors != null && mapper.CastErrors.Count > 0)
						PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogError("GetInvoiceDetailById(" + entityId + "," + type + ") CastErrors:" + Cms.Share.Tools.Helper.ClientJsonHelper.JsonHelperSerializeObject(mapper.CastErrors));
				}
				if (dbConnection.State == ConnectionState.Open)
					dbConnection.Close();
			}
			catch (Exception ex)
			{

				result.IsSuccess = false;
				result.ErrorMessage = ex.Message;
				// Any exception while opening, executing or mapping is recorded with the
				// SaveDbEexception type and logged with the call's arguments.
				result.ErrorType = ResultErrorTypeEnum.SaveDbEexception;

				PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogError(ex, "GetInvoiceDetailById(" + entityId + "," + type + ")");

			}
			return result;
		}

		public ErrorExceptionResult<List<SaleAndReturnInvoiceDtoModel>> GetSaleAndReturnInvoices(string fromDate, string toDate, int type)
		{
			var result = new ErrorExceptionResult<List<SaleAndReturnInvoiceDtoModel>>();

			// Both dates are strings and are passed to the procedure unchanged, so any date format
			// or parsing is left to the database.
			if (IsNullOrDefault(fromDate))
			{
				result.IsSuccess = false;
				result.ErrorMessage = "FromDate Is Null";
				return result;
			}
			if (IsNullOrDefault(toDate))
			{
				result.IsSuccess = false;
				result.ErrorMessage = "ToDate Is Null";
				return result;
			}

			var dbConnection = Context.GetDbContext.Database.GetDbConnection();
			var dbCommand = dbConnection.CreateCommand();
			dbCommand.CommandText = "dbo.STIGetSalesAndReturnInvoices";
			dbCommand.CommandType = CommandType.StoredProcedure;
			var _fromDate = dbCommand.CreateParameter();
			_fromDate.ParameterName = "@FromDate";
			_fromDate.Value = fromDate;
			dbCommand.Parameters.Add(_fromDate);

			var _toDate = dbCommand.CreateParameter();
			_toDate.ParameterName = "@ToDate";
			_toDate.Value = toDate;
			dbCommand.Parameters.Add(_toDate);

			var _type = dbCommand.CreateParameter();
			_type.ParameterName = "@Type";
			_type.Value = type;
			dbCommand.Parameters.Add(_type);

			if (dbConnection.State != ConnectionState.Open)
				dbConnection.Open();
			int i = 0;
			MapperDataReader mapper = new MapperDataReader();

			using (var reader = dbCommand.ExecuteReader())
			{
				// Each pass maps rows into result.Item, replacing the list from the pass before,
				// and appends that pass's cast errors. The loop goes on while reader.Read()
				// returns true.
				do
				{
					result.Item = mapper.DataReaderMapToList<SaleAndReturnInvoiceDtoModel>(reader);
					foreach (var castItem in mapper.CastErrors)
					{
						result.errors.Add($"i: {i++} " + castItem.CastPropName, new List<string> { castItem.CastError.Message });
					}
				} while (reader.Read());
			}
			// Unlike GetInvoiceDetailById, this method has no try block, so exceptions reach the
			// caller, and the connection stays open if one is thrown after it was opened.
			if (dbConnection.State == ConnectionState.Open)
				dbConnection.Close();
			return result;
		}
	}

}
