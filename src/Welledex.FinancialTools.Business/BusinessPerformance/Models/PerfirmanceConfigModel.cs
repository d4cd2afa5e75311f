/*
 * Switch and millisecond threshold read by RenderProcessBase.Run to decide when to warn about slow
 * runs.
 */
namespace Welledex.FinancialTools.BusinessPerformance.Models;

public class PerfirmanceConfigModel
{
    public bool ProcessLogOverRun { get; set; }
    public int ProcessLogOverMillisecond { get; set; }
}
