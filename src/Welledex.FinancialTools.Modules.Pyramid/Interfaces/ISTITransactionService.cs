using System.Linq.Expressions;
using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;

namespace Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

public interface ISTITransactionService : IWrapperBase<STITransaction>
{
    /// <summary>
    /// includeFunction defaults to null here, unlike the GetAll overload that also takes one.
    /// </summary>
    ErrorExceptionResult GetCount(Expression<Func<IQueryable<STITransaction>, IQueryable<STITransaction>>> includeFunction = null);
    ErrorExceptionResult<List<STITransaction>> GetAll(int? status, int? type, DateTime? fromDate, DateTime? toDate);
    /// <summary>
    /// Returns its rows in ListItems, while the status/type overload above returns a List in Item.
    /// </summary>
    ErrorExceptionResult<STITransaction> GetAll(Expression<Func<IQueryable<STITransaction>, IQueryable<STITransaction>>> includeFunction);
    /// <summary>
    /// Each tuple supplies only InvoiceId and Type for a new transaction.
    /// </summary>
    ErrorExceptionResult BulkInsert(List<(long invoiceId, short type)> transactions);
    ErrorExceptionResult<STITransaction> GetOneById(Guid entityId);
    ErrorExceptionResult<STITransaction> GetOneByInvoiceId(long invoiceId);
    ErrorExceptionResult<STITransaction> Edit(STITransaction model);
    ErrorExceptionResult<InvoiceDtoModel> GetInvoiceDetailById(long entityId, int type);
    ErrorExceptionResult<List<SaleAndReturnInvoiceDtoModel>> GetSaleAndReturnInvoices(string fromDate, string toDate, int type);
}
