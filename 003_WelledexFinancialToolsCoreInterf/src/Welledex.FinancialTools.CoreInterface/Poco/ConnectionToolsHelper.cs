using System.Net.NetworkInformation;
using Welledex.FinancialTools.CoreInterface.Config;

namespace Welledex.FinancialTools.CoreInterface.Poco;

public static class ConnectionToolsHelper
{
    /// <summary>
    /// Pings the host; with no host given, the host of the tax API that the settings name.
    /// </summary>
    public static bool CheckConnectionByPing(string host)
    {
        if (string.IsNullOrEmpty(host))
            host = new Uri(CoreInterfaceIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl).Host;
        try
        {
            using var ping = new Ping();
            return ping.Send(host, 3000).Status == IPStatus.Success;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
