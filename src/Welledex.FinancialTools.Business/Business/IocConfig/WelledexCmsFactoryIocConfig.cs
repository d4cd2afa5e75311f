/*
 * A small service locator in which one process-wide instance maps an interface type plus a name to
 * a factory delegate. UseClass registers a factory that builds a new object on every GetInstance
 * call. UseClassSingleton stores one lazily built instance under the empty name. Registering the
 * same key again replaces the earlier entry. The same object is also added to the
 * dependency-injection container as a singleton, so container consumers and readers of binder
 * share the same registrations and configuration.
 */
using Microsoft.Extensions.DependencyInjection;
using Welledex.FinancialTools.BusinessInterface.Interfaces;
using Welledex.FinancialTools.BusinessInterface.Models;
using Welledex.FinancialTools.BusinessPerformance.Interfaces;

namespace Welledex.FinancialTools.Business.IocConfig;

public class WelledexCmsFactoryIocConfig : IWelledexCmsFactoryIocConfig
{
    public static readonly IWelledexCmsFactoryIocConfig binder = new WelledexCmsFactoryIocConfig();

    /// <summary>
    /// Keyed by interface type and name, where the empty name is the default registration.
    /// </summary>
    private readonly Dictionary<(Type, string), Func<object>> registrations = new();

    public CmsConfigurationModel GetCmsConfiguration { get; } = new();

    /// <summary>
    /// Resolved again on each read, so it follows the current registration and throws if no class
    /// is registered.
    /// </summary>
    public IPerformanceLog InstancePerformanceLog => GetInstance<IPerformanceLog>();

    public static IServiceCollection AddStartupServiceCollection(IServiceCollection services)
    {
        return services.AddSingleton(binder);
    }

    public void UseClass<TInterface, TClass>(string name = "") where TClass : TInterface, new()
    {
        registrations[(typeof(TInterface), name)] = () => new TClass();
    }

    public void UseClassSingleton<TInterface, TClass>() where TClass : TInterface, new()
    {
        var instance = new Lazy<TInterface>(() => new TClass());
        // The delegate captures the Lazy, so every call shares one TClass, built on the first
        // GetInstance rather than at registration.
        registrations[(typeof(TInterface), "")] = () => instance.Value;
    }

    public T GetInstance<T>()
    {
        return GetInstance<T>("");
    }

    public T GetInstance<T>(string name)
    {
        // A null name is treated as the empty default name, and an unknown key throws instead of
        // returning null.
        if (!registrations.TryGetValue((typeof(T), name ?? ""), out var create))
            throw new InvalidOperationException($"No class is registered for {typeof(T).Name} {name}");
        return (T)create();
    }

    public bool GetInstanceStatusRegistery(string name)
    {
        // Matches on the name only, across all interface types, so the empty name matches whenever
        // any default registration exists.
        return registrations.Keys.Any(key => key.Item2 == name);
    }
}
