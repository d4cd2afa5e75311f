/*
 * Wraps a context that it creates, forwards saves to it and disposes it when the unit of work is
 * disposed.
 */
using Microsoft.EntityFrameworkCore;
using Welledex.FinancialTools.BusinessRepository.Interfaces;

namespace Welledex.FinancialTools.BusinessRepository;

public class MsSqlUnitOfWork<TContext> : IMsSqlUnitOfWork<TContext> where TContext : Microsoft.EntityFrameworkCore.DbContext, new()
{
    /// <summary>
    /// Created together with the instance, so every unit of work, including each one returned by a
    /// per-call registration, gets its own context.
    /// </summary>
    public Microsoft.EntityFrameworkCore.DbContext GetDbContext { get; } = new TContext();

    public int SaveChanges()
    {
        return GetDbContext.SaveChanges();
    }

    public int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        return GetDbContext.SaveChanges(acceptAllChangesOnSuccess);
    }

    /// <summary>
    /// Copies values from model onto item for every mapped non-key property whose value is
    /// non-null, and also for properties named in fieldNames even when null. For example, a model
    /// with Name null and Amount 5, with fieldNames holding Name, sets both. Value-type properties
    /// are never null, so a zero is always copied, and properties without a PropertyInfo are
    /// skipped.
    /// </summary>
    public void Update<T>(T item, T model, List<string> fieldNames) where T : class
    {
        foreach (var property in GetDbContext.Entry(item).Properties)
        {
            if (property.Metadata.IsPrimaryKey() || property.Metadata.PropertyInfo == null)
                continue;
            var value = property.Metadata.PropertyInfo.GetValue(model);
            if (value != null || fieldNames.Contains(property.Metadata.Name))
                property.CurrentValue = value;
        }
    }

    public void Dispose()
    {
        GetDbContext.Dispose();
    }
}
