/*
 * Sends performance messages to the NLog logger named PerformanceLog at Info, Warn or Error level;
 * the overload that takes an exception hands it to NLog along with the message.
 */
using NLog;
using Welledex.FinancialTools.BusinessPerformance.Interfaces;

namespace Welledex.FinancialTools.Worker.Scheduler.BusinessDependency;

public class PerformanceLog : IPerformanceLog
{
    private static readonly Logger logger = LogManager.GetLogger("PerformanceLog");

    public void SaveLogInfo(string message) => logger.Info(message);

    public void SaveLogWarn(string message) => logger.Warn(message);

    public void SaveLogError(string message) => logger.Error(message);

    public void SaveLogError(Exception exception, string message) => logger.Error(exception, message);
}
