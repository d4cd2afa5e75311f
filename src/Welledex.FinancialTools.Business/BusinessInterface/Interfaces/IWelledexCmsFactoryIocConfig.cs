/*
 * Contract for the shared registry: it exposes the configuration and the performance log, and
 * registers and resolves classes by interface type and optional name. WelledexCmsFactoryIocConfig
 * implements it with a dictionary of factories.
 */
using Welledex.FinancialTools.BusinessInterface.Models;
using Welledex.FinancialTools.BusinessPerformance.Interfaces;

namespace Welledex.FinancialTools.BusinessInterface.Interfaces;

public interface IWelledexCmsFactoryIocConfig
{
    CmsConfigurationModel GetCmsConfiguration { get; }
    IPerformanceLog InstancePerformanceLog { get; }
    void UseClass<TInterface, TClass>(string name = "") where TClass : TInterface, new();
    void UseClassSingleton<TInterface, TClass>() where TClass : TInterface, new();
    T GetInstance<T>();
    T GetInstance<T>(string name);
    bool GetInstanceStatusRegistery(string name);
}
