/*
 * Sets up the scheduler worker's dependency container. It keeps the container it is given in a
 * static property, runs the registrations of the core interface, core, Pyramid and Hatra modules,
 * and adds singletons for the performance task manager and performance log.
 */
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using Welledex.FinancialTools.BusinessInterface.Interfaces;
using Welledex.FinancialTools.BusinessPerformance.Interfaces;
using Welledex.FinancialTools.CoreInterface.Config;
using Welledex.FinancialTools.Modules.Hatra.Config;
using Welledex.FinancialTools.Worker.Scheduler.BusinessDependency;

namespace Welledex.FinancialTools.Worker.Scheduler.Config;

public class WorkerSchedulerIocConfig
{
    public static IWelledexCmsFactoryIocConfig IocConfig { get; private set; }

    public static void Register(IWelledexCmsFactoryIocConfig ioc)
    {
        // Stored before the module registrations run. The tax jobs read GetCmsConfiguration
        // through this property, so Register must run before any job executes.
        IocConfig = ioc;

        CoreInterfaceIocConfig.Register(ioc);
        CoreIocConfig.Register(ioc);
        PyramidIocConfig.Register(ioc);
        HatraIocConfig.Register(ioc);

        ioc.UseClassSingleton<IPerformanceTaskManager, PerformanceTaskManager>();
        ioc.UseClassSingleton<IPerformanceLog, PerformanceLog>();
    }
}
