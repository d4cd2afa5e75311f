/*
 * Static holder for the registry and the performance settings, filled by Register. IocConfig stays
 * null until Register runs, so the error-log helper throws before then. PerfirmanceConfig starts
 * as a new model with slow-process logging off.
 */
using Welledex.FinancialTools.BusinessInterface.Interfaces;
using Welledex.FinancialTools.BusinessPerformance.Models;

namespace Welledex.FinancialTools.BusinessPerformance.Config;

public class BusinessPerformanceIocConfig
{
    public static IWelledexCmsFactoryIocConfig IocConfig { get; private set; }
    public static PerfirmanceConfigModel PerfirmanceConfig { get; private set; } = new();

    public static void Register(IWelledexCmsFactoryIocConfig ioc, PerfirmanceConfigModel perfirmanceConfig)
    {
        IocConfig = ioc;
        PerfirmanceConfig = perfirmanceConfig;
    }
}
