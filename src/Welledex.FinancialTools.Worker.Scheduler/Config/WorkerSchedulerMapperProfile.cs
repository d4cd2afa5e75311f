/*
 * An AutoMapper profile for the scheduler worker, derived from AutoMapperConfigProfile; its
 * constructor adds no mappings.
 */
using AutoMapper;
using Welledex.FinancialTools.CoreInterface.Config;
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.Worker.Scheduler.Config;

public class WorkerSchedulerMapperProfile : AutoMapperConfigProfile
{
    public WorkerSchedulerMapperProfile()
    {

    }
}
