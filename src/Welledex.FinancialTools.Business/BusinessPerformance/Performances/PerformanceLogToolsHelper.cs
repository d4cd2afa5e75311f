/*
 * Extension that logs an exception as an error through the registry's performance log, prefixing
 * the message with the source type's full name.
 */
using Welledex.FinancialTools.BusinessPerformance.Config;

namespace Welledex.FinancialTools.BusinessPerformance.Performances;

public static class PerformanceLogToolsHelper
{
    public static void ErrorToolsHelperSaveLogErrorManually(this Exception exception, Type source, string message = "")
    {
        BusinessPerformanceIocConfig.IocConfig.InstancePerformanceLog.SaveLogError(exception, $"{source.FullName} {message}");
    }
}
