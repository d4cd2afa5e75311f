using Microsoft.EntityFrameworkCore;
using Welledex.FinancialTools.BusinessRepository.BaseDB;
using Welledex.FinancialTools.Modules.HatraInterface.Entities;

namespace Welledex.FinancialTools.Modules.Hatra.DbContext;

/// <summary>
/// Entity Framework context over MS SQL that exposes the two Hatra content tables.
/// </summary>
public class HatraDbContext : BaseDbContextMsSql
{
    public HatraDbContext() : base("Hatra", false)
    {
    }
    /// <summary>
    /// Each DbSet maps to the table named in its entity's Table attribute.
    /// </summary>
    public DbSet<InvoiceContent> InvoiceContents { get; set; }
    public DbSet<ProductContent> ProductContents { get; set; }
}
