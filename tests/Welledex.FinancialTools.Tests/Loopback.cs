using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace Welledex.FinancialTools.Tests;

internal static class Loopback
{
    /// <summary>A URL on 127.0.0.1 at a port free at this moment.</summary>
    public static string FreeUrl()
    {
        // Port 0 asks the OS for an unused port. The listener stops at once, so nothing listens
        // there and requests to this URL fail to connect.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return $"http://127.0.0.1:{port}/";
    }

    /// <summary>The Jalali date yyyyMMdd that the tax API's inquiries by time take.</summary>
    public static string Jalali(DateTime date)
    {
        // For example, 2024-09-22 gives "14030701".
        var pc = new PersianCalendar();
        return $"{pc.GetYear(date):0000}{pc.GetMonth(date):00}{pc.GetDayOfMonth(date):00}";
    }
}
