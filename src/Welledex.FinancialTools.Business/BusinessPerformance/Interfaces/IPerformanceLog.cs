/*
 * Logging contract with info, warning and error levels, plus an error overload that takes the
 * exception along with the message.
 */
namespace Welledex.FinancialTools.BusinessPerformance.Interfaces;

public interface IPerformanceLog
{
    void SaveLogInfo(string message);
    void SaveLogWarn(string message);
    void SaveLogError(string message);
    void SaveLogError(Exception exception, string message);
}
