using Welledex.FinancialTools.BusinessInterface.Interfaces;
using Welledex.FinancialTools.BusinessPerformance.Interfaces;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.CoreInterface.Config;
using Welledex.FinancialTools.Desktop.BusinessDependency;
using Welledex.FinancialTools.Modules.Hatra.Config;
using Welledex.FinancialTools.Modules.Pyramid.Config;

namespace Welledex.FinancialTools.Desktop.Config
{
    public class DesktopIocConfig
    {
        public static IWelledexCmsFactoryIocConfig IocConfig { get; private set; }

        public static void Register(IWelledexCmsFactoryIocConfig ioc)
        {
            // Set before the module registrations so IocConfig is readable while they run.
            IocConfig = ioc;

            CoreInterfaceIocConfig.Register(ioc);
            CoreIocConfig.Register(ioc);
            PyramidIocConfig.Register(ioc);
            HatraIocConfig.Register(ioc);

            // Desktop implementations of the logging interfaces, registered after all modules.
            ioc.UseClassSingleton<IPerformanceTaskManager, PerformanceTaskManager>();
            ioc.UseClassSingleton<IPerformanceLog, PerformanceLog>();
        }
    }
}
