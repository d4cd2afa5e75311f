/*
 * Configuration and runtime state returned by the registry's GetCmsConfiguration. The settings
 * sections start as empty objects, so nested reads such as AppSettings.FinancialProgram do not hit
 * null. AppMemory holds process values: root paths, start arguments and the result of the last tax
 * API connection check.
 */
namespace Welledex.FinancialTools.BusinessInterface.Models;

public class CmsConfigurationModel
{
    public Version AppVersion { get; set; }
    public DateTime AppInfoStart { get; set; }
    public string AppInfo { get; set; }
    public AppSettingsModel AppSettings { get; set; } = new();
    public AppMemoryModel AppMemory { get; set; } = new();
}

public class AppSettingsModel
{
    public FinancialProgramCCModel FinancialProgram { get; set; } = new();
    public PerformanceLogModel PerformanceLog { get; set; } = new();
    /// <summary>
    /// Unlike its sibling sections this list is not initialized, so readers must allow for null.
    /// </summary>
    public List<JobModel> Jobs { get; set; }
}

public class FinancialProgramCCModel
{
    public string ProgramName { get; set; }
    /// <summary>
    /// When ConnectionToolsHelper receives no host, it pings the host part of this URL.
    /// </summary>
    public string TaxApiUrl { get; set; }
    public string TaxMemoryId { get; set; }
    public string TaxPrivateKey { get; set; }
}

public class PerformanceLogModel
{
    public bool Run { get; set; }
    public int KeyProcessOverMillisecond { get; set; }
}

public class JobModel
{
    public string JobType { get; set; }
    public string JobName { get; set; }
    public string CronExpression { get; set; }
    /// <summary>
    /// Free-form key/value settings for each job, and null unless assigned.
    /// </summary>
    public Dictionary<string, string> JobConfig { get; set; }
}

public class AppMemoryModel
{
    public string WebRootPath { get; set; }
    public string ContentRootPath { get; set; }
    public string[] MainArgs { get; set; }
    public bool ActionTaxApiConnectionOrderCheck { get; set; }
    public bool ActionTaxApiConnectionLastStatus { get; set; }
    public DateTime ActionTaxApiConnectionCheckDate { get; set; }
}
