/*
 * Pings a host with a three-second timeout, and an empty host means the host of the configured tax
 * API URL. Any exception, such as a bad URL, missing configuration or network error, gives false
 * instead of propagating.
 */
using System.Net.NetworkInformation;
using Welledex.FinancialTools.CoreInterface.Config;

namespace Welledex.FinancialTools.CoreInterface.Poco;

public static class ConnectionToolsHelper
{
    public static bool CheckConnectionByPing(string host)
    {
        try
        {
            if (string.IsNullOrEmpty(host))
                host = new Uri(CoreInterfaceIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl).Host;
            using var ping = new Ping();
            return ping.Send(host, 3000).Status == IPStatus.Success;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
