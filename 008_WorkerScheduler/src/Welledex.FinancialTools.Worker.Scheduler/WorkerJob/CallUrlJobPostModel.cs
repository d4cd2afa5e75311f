namespace Welledex.FinancialTools.Worker.Scheduler.WorkerJob;

/// <summary>
/// The body CallUrlJob posts to its URL: an empty JSON object.
/// </summary>
public class CallUrlJobPostModel
{
}
