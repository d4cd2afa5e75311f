/*
 * Unit-of-work contract over one EF Core context: saving, partial update of a tracked entity from
 * a model, and disposal. The generic form only tags the context type so that registrations for
 * different contexts can be told apart.
 */
using Microsoft.EntityFrameworkCore;

namespace Welledex.FinancialTools.BusinessRepository.Interfaces;

public interface IMsSqlUnitOfWork : IDisposable
{
    Microsoft.EntityFrameworkCore.DbContext GetDbContext { get; }
    int SaveChanges();
    int SaveChanges(bool acceptAllChangesOnSuccess);
    void Update<T>(T item, T model, List<string> fieldNames) where T : class;
}

public interface IMsSqlUnitOfWork<TContext> : IMsSqlUnitOfWork where TContext : Microsoft.EntityFrameworkCore.DbContext
{
}
