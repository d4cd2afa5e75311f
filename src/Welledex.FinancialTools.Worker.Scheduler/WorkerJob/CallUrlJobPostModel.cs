/*
 * Declares CallUrlJobPostModel, a class with no members.
 */
namespace Welledex.FinancialTools.Worker.Scheduler.WorkerJob;

public class CallUrlJobPostModel
{
}
