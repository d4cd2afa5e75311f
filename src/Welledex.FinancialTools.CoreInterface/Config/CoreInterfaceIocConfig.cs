/*
 * Static holder for the IoC configuration; IocConfig stays null until Register is called, and each
 * later call replaces it.
 */
using Welledex.FinancialTools.BusinessInterface.Interfaces;

namespace Welledex.FinancialTools.CoreInterface.Config;

public class CoreInterfaceIocConfig
{
    public static IWelledexCmsFactoryIocConfig IocConfig { get; private set; }
    public static void Register(IWelledexCmsFactoryIocConfig ioc)
    {
        IocConfig = ioc;
    }
}
