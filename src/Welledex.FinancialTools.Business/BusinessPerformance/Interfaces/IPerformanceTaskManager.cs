/*
 * Declares no members, so it acts only as a type to register or resolve.
 */
namespace Welledex.FinancialTools.BusinessPerformance.Interfaces;

public interface IPerformanceTaskManager
{
}
