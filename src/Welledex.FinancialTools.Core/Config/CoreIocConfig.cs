/*
 * Registers the core module: it stores the registry for static access and maps the unit of work
 * over CoreDbContext and four core services to per-call factories. Each GetInstance therefore
 * returns a new object, and each unit of work a new database context, and calling Register again
 * replaces these entries.
 */
using Welledex.FinancialTools.BusinessInterface.Interfaces;
using Welledex.FinancialTools.BusinessRepository;
using Welledex.FinancialTools.BusinessRepository.Interfaces;
using Welledex.FinancialTools.Core.DbContext;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.Core.Services;

namespace Welledex.FinancialTools.Core.Config;

public class CoreIocConfig
{
    public static IWelledexCmsFactoryIocConfig IocConfig { get; private set; }

    public static void Register(IWelledexCmsFactoryIocConfig ioc)
    {
        IocConfig = ioc;
        ioc.UseClass<IMsSqlUnitOfWork<CoreDbContext>, MsSqlUnitOfWork<CoreDbContext>>();
        ioc.UseClass<ICoreTaxApiService, CoreTaxApiService>();
        ioc.UseClass<ICoreInvoiceSendQueueService, CoreInvoiceSendQueueService>();
        ioc.UseClass<ICoreInvoiceCheckQueueService, CoreInvoiceCheckQueueService>();
        ioc.UseClass<ICoreInvoiceSendHistoryService, CoreInvoiceSendHistoryService>();
    }
}
