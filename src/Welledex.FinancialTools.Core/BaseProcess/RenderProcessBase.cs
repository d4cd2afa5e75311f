/*
 * Template for processes: Run times RenderRun with a stopwatch and returns its result unchanged.
 * When slow-process logging is enabled and the run takes strictly longer than the configured
 * milliseconds, it writes a warning naming the concrete class. If RenderRun throws, nothing is
 * logged and the exception propagates.
 */
using System.Diagnostics;
using Welledex.FinancialTools.BusinessPerformance.Config;
using Welledex.FinancialTools.CoreInterface.Models;

namespace Welledex.FinancialTools.Core.BaseProcess;

public abstract class RenderProcessBase<TInput, TOutput> : IDisposable
{
    public ErrorExceptionResult<TOutput> Run(TInput inputModel)
    {
        var watch = Stopwatch.StartNew();
        var result = RenderRun(inputModel);
        var config = BusinessPerformanceIocConfig.PerfirmanceConfig;
        if (config.ProcessLogOverRun && watch.ElapsedMilliseconds > config.ProcessLogOverMillisecond)
            BusinessPerformanceIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn($"{GetType().Name} took {watch.ElapsedMilliseconds} ms");
        return result;
    }

    public abstract ErrorExceptionResult<TOutput> RenderRun(TInput inputModel);

    public virtual void Dispose()
    {
    }
}
