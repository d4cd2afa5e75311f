/*
 * Entity Framework Core context for the Pyramid database. It exposes the STI transaction and
 * general setting tables on a base context that is passed the name "Pyramid".
 */
using Microsoft.EntityFrameworkCore;
using Welledex.FinancialTools.BusinessRepository.BaseDB;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;

namespace Welledex.FinancialTools.Modules.Pyramid.DbContext;

public class PyramidDbContext : BaseDbContextMsSql
{
    public PyramidDbContext() : base("Pyramid", false)
    {
    }
    public DbSet<STITransaction> STITransactions { get; set; }
    public DbSet<GeneralSetting> GeneralSettings { get; set; }
}
