using Microsoft.EntityFrameworkCore;
using Welledex.FinancialTools.BusinessRepository.Interfaces;

namespace Welledex.FinancialTools.BusinessRepository;

/// <summary>
/// One DbContext per unit of work: the container gives a new unit of work, so a new context, to each service.
/// </summary>
public class MsSqlUnitOfWork<TContext> : IMsSqlUnitOfWork<TContext> where TContext : Microsoft.EntityFrameworkCore.DbContext, new()
{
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
    /// Copies the model onto the tracked item: every value the model holds, and the named fields even when they are null.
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
