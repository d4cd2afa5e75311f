/*
 * Base for services that work on one entity set through a unit of work. The constructor takes the
 * DbSet from the unit's context. SaveChanges reports failures in a result instead of throwing.
 * Dispose disposes the unit of work and its context with it.
 */
using Microsoft.EntityFrameworkCore;
using Welledex.FinancialTools.BusinessRepository.Interfaces;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.Core.BaseServices;

public abstract class ServiceMsSqlBase<TEntity> : ServiceBase<TEntity>, IDisposable where TEntity : class, new()
{
    protected ServiceMsSqlBase(IMsSqlUnitOfWork context)
    {
        Context = context;
        CmsDbSet = context.GetDbContext.Set<TEntity>();
    }

    protected IMsSqlUnitOfWork Context { get; }

    protected DbSet<TEntity> CmsDbSet { get; }

    protected ErrorExceptionResult SaveChanges()
    {
        var result = new ErrorExceptionResult();
        try
        {
            Context.SaveChanges();
        }
        catch (Exception e)
        {
            result.IsSuccess = false;
            result.ErrorType = ResultErrorTypeEnum.SaveDbEexception;
            // Prefers the inner exception's message, because EF Core wraps database errors in an
            // update exception whose own message is generic.
            result.ErrorMessage = e.InnerException?.Message ?? e.Message;
        }
        return result;
    }

    protected static bool IsNullOrDefault<T>(T value)
    {
        // True for null, for the type's default such as 0 or false, and for the empty string,
        // while a string of only whitespace does not count.
        return value == null || EqualityComparer<T>.Default.Equals(value, default) || value is string text && text.Length == 0;
    }

    protected void EntityStateChangeTo(TEntity entity, EntityState state)
    {
        var entry = Context.GetDbContext.Entry(entity);
        // A detached entity is left unchanged, so only entities the context already tracks are
        // switched, for example a loaded row marked Modified or Deleted.
        if (entry.State != EntityState.Detached)
            entry.State = state;
    }

    public void Dispose()
    {
        Context.Dispose();
    }
}
