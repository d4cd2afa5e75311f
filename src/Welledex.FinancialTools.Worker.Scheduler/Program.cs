/*
 * Starts the scheduler as a Windows service. Main first turns a relative ".db" path in the Core
 * connection string of appsettings.json into an absolute one and saves the file, then builds and
 * runs the host. While the host is built, services and mapper profiles are registered and the
 * shared CMS configuration object is filled from the assembly and the AppSettings section. Queue
 * counts are logged and stored tax settings are copied over the bound ones, then each configured
 * job entry becomes a JobMetadata. SchedularWorker later schedules that list through Quartz, and
 * NLog handles all logging and is flushed when Main ends.
 */
using AutoMapper;
using Welledex.FinancialTools.Worker.Scheduler.MetaData;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.Business.IocConfig;
using Welledex.FinancialTools.Worker.Scheduler.Config;
using Quartz.Spi;
using Quartz;
using Quartz.Impl;
using Microsoft.Extensions.Hosting;
using Quartz.Impl.Matchers;
using Welledex.FinancialTools.Worker.Scheduler.Models;
using Welledex.FinancialTools.Worker.Scheduler.WorkerJob;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using System.IO;
using NLog;
using NLog.Extensions.Logging;
using Welledex.FinancialTools.Modules.Pyramid;
using Welledex.FinancialTools.Modules.Hatra;
using Microsoft.Extensions.Hosting.WindowsServices;
using Welledex.FinancialTools.Core;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.BusinessRepository;
using Welledex.FinancialTools.BusinessPerformance.Models;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using IocHatraConfig = Welledex.FinancialTools.Modules.Hatra.Config.HatraIocConfig;
using IocPyramidConfig = Welledex.FinancialTools.Modules.Pyramid.Config.PyramidIocConfig;
using Welledex.FinancialTools.Modules.Pyramid.RenderProcess;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Microsoft.Extensions.Configuration.Json;
using Microsoft.IdentityModel.Tokens;
using System.Diagnostics;
using System;

namespace Welledex.FinancialTools.Worker.Scheduler
{
    public class Program
    {
        /// <summary>
        /// Static NLog logger assigned at the top of Main; ActionCorectCoreConnactionDb writes to
        /// it, so it must be set before that method runs.
        /// </summary>
        private static Logger logger;
        public static void Main(string[] args)
        {

            logger = LogManager.GetCurrentClassLogger();
            try
            {

                logger.Info("Starting up the service");
                logger.Info($"Path: {Path.Combine(AppDomain.CurrentDomain.BaseDirectory)}");
                // Runs before the host is built, so the file on disk already holds the absolute
                // path when the host later loads appsettings.json and binds ConnectionStrings.
                ActionCorectCoreConnactionDb();
                // Run blocks until the host stops; an exception from building or running lands in
                // the catch below and is logged as fatal, and Main then returns without rethrowing
                // it.
                CreateHostBuilder(args).Build().Run();

            }
            catch (Exception ex)
            {
                // Covers failures from both the connection-string rewrite and the host itself,
                // including exceptions thrown inside the ConfigureServices callback during Build.
                logger.Fatal(ex, "There was a problem starting the serivce");
            }
            finally
            {
                // Flushes and closes NLog targets on every exit path, so messages buffered before
                // a crash are still written.
                LogManager.Shutdown();
            }


        }





        /// <summary>
        /// The generic host runs the ConfigureAppConfiguration callback before ConfigureServices at
        /// Build time, even though it is chained later here, so hostContext.Configuration in the
        /// services callback already contains appsettings.json.
        /// </summary>
        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
                .UseWindowsService()
                .ConfigureServices((hostContext, services) =>
                {

                    // Section entries bind as name to value pairs, for example "Core" to a
                    // database path; if the section is absent the dictionary stays empty and is
                    // still passed on.
                    var cn = new Dictionary<string, string>();
                    hostContext.Configuration.Bind("ConnectionStrings", cn);
                    services.AddBusinessRepositoryStartupRunner(cn);
                    services.AddCoreStartupRunner();
                    services.AddPyramidStartupRunner();
                    services.AddHatraStartupRunner();
                    services.AddWorkerSchedulerStartupRunner();

                    services.AddCoreAutoMapperProfile();
                    services.AddPyramidAutoMapperProfile();
                    services.AddHatraAutoMapperProfile();
                    services.AddWorkerSchedulerAutoMapperProfile();

                    //========ThisModule Config====================================================================
                    WorkerSchedulerIocConfig.Register(WelledexCmsFactoryIocConfig.binder);

                    // Shared configuration object; values set on it here are later read through
                    // the same IocConfig by other code, including ActionSetBaseInfo below.
                    var cms = WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration;

                    // GetName().Version can be null, hence the null-conditional call when AppInfo
                    // is built.
                    cms.AppVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    cms.AppInfoStart = DateTime.UtcNow;
                    cms.AppInfo = $"ver: {cms.AppVersion?.ToString()} Welledex.FinancialTools.Worker.Scheduler Start:( {cms.AppInfoStart.ToString()} )";
                    #region GetWindowsServices
                    cms.AppMemory.WebRootPath = "";
                    // GetCurrentDirectory is the process working directory, which is not
                    // necessarily the executable's folder that Main uses to find appsettings.json.
                    cms.AppMemory.ContentRootPath = System.IO.Directory.GetCurrentDirectory();
                    cms.AppMemory.MainArgs = args;
                    #endregion

                    // Must run before the PerformanceLog values are read below, before the Jobs
                    // loop, and before ActionSetBaseInfo overrides the tax fields.
                    hostContext.Configuration.GetSection("AppSettings").Bind(cms.AppSettings);
                    //========OuterModule Config===================================================================
                    services.AddAutoMapper();
                    WelledexCmsFactoryIocConfig.AddStartupServiceCollection(services);

                    //=======Performance==========================================================================
                    BusinessPerformance.Config.BusinessPerformanceIocConfig.Register(WelledexCmsFactoryIocConfig.binder, new PerfirmanceConfigModel()
                    {
                        ProcessLogOverRun = cms.AppSettings.PerformanceLog.Run,
                        ProcessLogOverMillisecond = cms.AppSettings.PerformanceLog.KeyProcessOverMillisecond
                    });
                    //=============================================================================================
                    services.AddSingleton<IJobFactory, CoreJobFactory>();
                    services.AddSingleton<ISchedulerFactory, StdSchedulerFactory>();
                    //======ActionStart=========================================================================================
                    ActionGetStatus();
                    // Runs while services are being registered, before any job is scheduled, so
                    // jobs see the tax key, memory id and API URL taken from stored base info
                    // rather than only the appsettings values.
                    ActionSetBaseInfo();
                    //======= Add our job===============================================================
                    services.AddSingleton<NotificationJob>();
                    services.AddSingleton<LoggerJob>();
                    services.AddSingleton<CallUrlJob>();
                    //tax
                    services.AddSingleton<TaxTransactionCheckJob>();
                    services.AddSingleton<TaxTransactionSendJob>();

                    services.AddQuartz(q =>
                    {
                        // Lets the Quartz hosted scheduler create job instances from the
                        // container, where the job classes above are registered as singletons.
                        q.UseMicrosoftDependencyInjectionJobFactory();
                    });

                    // Quartz.Extensions.Hosting allows you to fire background service that handles scheduler lifecycle
                    services.AddQuartzHostedService(q => q.WaitForJobsToComplete = true);

                    // One entry per configured job whose JobType is recognised below.
                    var jobMetadatas = new List<JobMetadata>();

                    // With no Jobs section the list stays empty and SchedularWorker starts a
                    // scheduler with nothing scheduled.
                    if (cms.AppSettings.Jobs != null)
                    {
                        // Each entry gets a new Guid as its identity, so identities change on
                        // every start and two entries with the same JobName are both scheduled.
                        foreach (var item in cms.AppSettings.Jobs)
                        {
                            // JobType is matched exactly and case-sensitively; a value such as
                            // "callurljob" falls to default and is dropped without any log.
                            switch (item.JobType)
                            {
                                case "NotificationJob":
                                    // CronExpression and JobConfig pass through unchecked; an
                                    // invalid cron string only fails later when SchedularWorker
                                    // builds the trigger.
                                    jobMetadatas.Add(new JobMetadata(Guid.NewGuid(), typeof(NotificationJob), item.JobName, item.CronExpression, item.JobConfig));
                                    break;
                                case "LoggerJob":
                                    jobMetadatas.Add(new JobMetadata(Guid.NewGuid(), typeof(LoggerJob), item.JobName, item.CronExpression, item.JobConfig));
                                    break;
                                case "CallUrlJob":
                                    jobMetadatas.Add(new JobMetadata(Guid.NewGuid(), typeof(CallUrlJob), item.JobName, item.CronExpression, item.JobConfig));
                                    break;
                                case "TaxTransactionCheckJob":
                                    jobMetadatas.Add(new JobMetadata(Guid.NewGuid(), typeof(TaxTransactionCheckJob), item.JobName, item.CronExpression, item.JobConfig));
                                    break;
                                case "TaxTransactionSendJob":
                                    jobMetadatas.Add(new JobMetadata(Guid.NewGuid(), typeof(TaxTransactionSendJob), item.JobName, item.CronExpression, item.JobConfig));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // Registered as the concrete List<JobMetadata> type, which is exactly what the
                    // SchedularWorker constructor asks for.
                    services.AddSingleton(jobMetadatas);


                    services.AddHostedService<SchedularWorker>();
                })
                .ConfigureAppConfiguration((hostContext, configApp) =>
                {
                    // Base path is the executing assembly's folder, so appsettings.json is found
                    // even when the service's working directory is elsewhere.
                    configApp.SetBasePath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
                    configApp.AddJsonFile("appsettings.json", optional: true, reloadOnChange: true);
                })
                .ConfigureLogging((hostContext, logging) =>
                {
                    logging.ClearProviders();
                    // Trace lets every level through to NLog, leaving the actual filtering to
                    // NLog's own rules.
                    logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace);
                    logging.AddNLog();
                });

        /// <summary>
        /// Makes a relative database path absolute. Example with base directory C:\svc\: Core
        /// "data\core.db" has ".db" but no colon, becomes "C:\svc\data\core.db", and the file is
        /// rewritten. Core "D:\x\core.db" has a colon at index 1 and is left alone. A value without
        /// ".db" is left unchanged and nothing is logged.
        /// </summary>
        public static void ActionCorectCoreConnactionDb()
        {

            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json");
            // A missing file only logs an error; the host still starts because appsettings.json is
            // added as optional.
            if (!File.Exists(file))
            {
                logger.Error($"appsettings.json Not Exists");
                return;
            }

            var fileData = File.ReadAllText(file);
            JObject json = JObject.Parse(fileData);
            var connectJson = json["ConnectionStrings"];
            if (connectJson == null)
            {
                logger.Error($"ConnectionStrings Is Null");
                return;
            }

            // Treats both a missing Core key and an empty string as absent.
            if (connectJson["Core"] == null || (connectJson["Core"]?.ToString() ?? "").Length == 0)
            {
                logger.Error($"ConnectionStrings Core Is Null");
                return;
            }

            // A colon after the first character is taken to mean a drive-rooted path. Both checks
            // use > 0, so a match at index 0 does not count.
            if (connectJson["Core"].ToString().IndexOf(".db") > 0 && connectJson["Core"].ToString().IndexOf(":") > 0)
            {
                logger.Info($"ConnectionStrings Core Is Ok :{connectJson["Core"]?.ToString()}");
                return;
            }

            if (connectJson["Core"].ToString().IndexOf(".db") > 0)
            {
                // Combines with AppDomain BaseDirectory, the same folder the file was read from.
                connectJson["Core"] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, connectJson["Core"].ToString());

                #region نوشتن در فایل کانکشن استینگ
                // Writes the whole parsed document back, so the file's original layout is replaced
                // by Json.NET's indented output of every section.
                File.WriteAllText(file, json.ToString());
                #endregion
                logger.Info($"ConnectionStrings Core Change to :{connectJson["Core"]?.ToString()}");
            }
        }
        /// <summary>
        /// دریافت وضعیت دیتابیس ها
        /// </summary>
        public static void ActionGetStatus()
        {
            // Each queue service is resolved from the Pyramid container and disposed by the using
            // block. A failed GetCount result is logged as an error and does not stop startup, but
            // a thrown exception escapes to Main through Build.
            using (ICoreInvoiceSendQueueService coreInvoiceSendQueueService = Welledex.FinancialTools.Modules.Pyramid.Config.PyramidIocConfig.IocConfig.GetInstance<ICoreInvoiceSendQueueService>())
            {
                var resultCoreInvoiceSendQueue = coreInvoiceSendQueueService.GetCount();
                if (resultCoreInvoiceSendQueue.IsSuccess)
                {
                    // TotalRowCount is reported as the queue size; the same pattern repeats for
                    // the check queue and the send history.
                    WorkerSchedulerIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"CoreInvoiceSendQueue Count:{resultCoreInvoiceSendQueue.TotalRowCount}");
                }
                else
                {
                    WorkerSchedulerIocConfig.IocConfig.InstancePerformanceLog.SaveLogError($"CoreInvoiceSendQueue error:{resultCoreInvoiceSendQueue.ErrorMessage}");
                }
            }
            using (ICoreInvoiceCheckQueueService coreInvoiceCheckQueueService = Welledex.FinancialTools.Modules.Pyramid.Config.PyramidIocConfig.IocConfig.GetInstance<ICoreInvoiceCheckQueueService>())
            {
                var resultCoreInvoiceCheckQueue = coreInvoiceCheckQueueService.GetCount();
                if (resultCoreInvoiceCheckQueue.IsSuccess)
                {
                    WorkerSchedulerIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"CoreInvoiceCheckQueue Count:{resultCoreInvoiceCheckQueue.TotalRowCount}");
                }
                else
                {
                    WorkerSchedulerIocConfig.IocConfig.InstancePerformanceLog.SaveLogError($"CoreInvoiceCheckQueue error:{resultCoreInvoiceCheckQueue.ErrorMessage}");
                }
            }

            using (ICoreInvoiceSendHistoryService coreInvoiceSendHistoryService = Welledex.FinancialTools.Modules.Pyramid.Config.PyramidIocConfig.IocConfig.GetInstance<ICoreInvoiceSendHistoryService>())
            {
                var resultCoreInvoiceSendHistory = coreInvoiceSendHistoryService.GetCount();
                if (resultCoreInvoiceSendHistory.IsSuccess)
                {
                    WorkerSchedulerIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"CoreInvoiceSendHistory Count:{resultCoreInvoiceSendHistory.TotalRowCount}");
                }
                else
                {
                    WorkerSchedulerIocConfig.IocConfig.InstancePerformanceLog.SaveLogError($"CoreInvoiceSendHistory error:{resultCoreInvoiceSendHistory.ErrorMessage}");
                }
            }
        }

        public static void ActionSetBaseInfo()
        {
            var getBaseInfoSettingsRenderProcess = new GetBaseInfoSettingsRenderProcess();
            // Reads stored base settings with an empty input model; if the result is not
            // successful, the values bound from AppSettings stay as they are.
            var resultGetBaseInfoSettings = getBaseInfoSettingsRenderProcess.Run(new GetBaseInfoSettingsInputRenderModel());
            if (resultGetBaseInfoSettings.IsSuccess)
            {
                // Each of the three values replaces the configured one only when it is non-empty,
                // so a blank stored field keeps the appsettings value.
                if (!resultGetBaseInfoSettings.Item.PrivateKey.IsNullOrEmpty())
                {
                    WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey = resultGetBaseInfoSettings.Item.PrivateKey;
                }
                if (!resultGetBaseInfoSettings.Item.MemoryId.IsNullOrEmpty())
                {
                    WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId = resultGetBaseInfoSettings.Item.MemoryId;
                }
                if (!resultGetBaseInfoSettings.Item.BaseUrl.IsNullOrEmpty())
                {
                    WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl = resultGetBaseInfoSettings.Item.BaseUrl;
                }
            }
        }
    }
}
