/*
 * Declares IPerformanceTaskManager with no members of its own.
 */
using Welledex.FinancialTools.BusinessPerformance.Interfaces;

namespace Welledex.FinancialTools.Worker.Scheduler.BusinessDependency;

public class PerformanceTaskManager : IPerformanceTaskManager
{
}
