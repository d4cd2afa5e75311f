/*
 * Context for the invoice send queue, check queue and send history tables. It uses the "Core"
 * connection string and creates the schema on its first construction in the process.
 */
using Microsoft.EntityFrameworkCore;
using Welledex.FinancialTools.BusinessRepository.BaseDB;
using Welledex.FinancialTools.CoreInterface.Entities;

namespace Welledex.FinancialTools.Core.DbContext;

public class CoreDbContext : BaseDbContextMsSql
{
    public CoreDbContext() : base("Core", true)
    {
    }
    public DbSet<InvoiceSendQueue> InvoiceSendQueues { get; set; }
    public DbSet<InvoiceCheckQueue> InvoiceCheckQueues { get; set; }
    public DbSet<InvoiceSendHistory> InvoiceSendHistories { get; set; }
}
