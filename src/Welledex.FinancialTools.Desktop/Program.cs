using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Welledex.FinancialTools.Business.IocConfig;
using Welledex.FinancialTools.BusinessPerformance.Config;
using Welledex.FinancialTools.BusinessPerformance.Models;
using Welledex.FinancialTools.BusinessRepository;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Desktop.Config;
using Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

namespace Welledex.FinancialTools.Desktop
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // appsettings.json is optional, so a missing file leaves every binding below at its
            // defaults.
            var configuration = new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: false)
                .Build();

            var cn = new Dictionary<string, string>();
            // An absent ConnectionStrings section leaves the dictionary empty rather than failing.
            configuration.Bind("ConnectionStrings", cn);
            new ServiceCollection().AddBusinessRepositoryStartupRunner(cn);

            DesktopIocConfig.Register(WelledexCmsFactoryIocConfig.binder);
            var cms = DesktopIocConfig.IocConfig.GetCmsConfiguration;
            cms.AppVersion = typeof(Program).Assembly.GetName().Version;
            cms.AppInfoStart = DateTime.UtcNow;
            cms.AppInfo = $"ver: {cms.AppVersion} Welledex.FinancialTools.Desktop Start:( {cms.AppInfoStart} )";
            cms.AppMemory.ContentRootPath = AppDomain.CurrentDomain.BaseDirectory;
            cms.AppMemory.MainArgs = args;
            // AppSettings must be bound before the performance registration below, which reads its
            // PerformanceLog values.
            configuration.GetSection("AppSettings").Bind(cms.AppSettings);

            BusinessPerformanceIocConfig.Register(WelledexCmsFactoryIocConfig.binder, new PerfirmanceConfigModel()
            {
                ProcessLogOverRun = cms.AppSettings.PerformanceLog.Run,
                ProcessLogOverMillisecond = cms.AppSettings.PerformanceLog.KeyProcessOverMillisecond
            });
            // Runs after both registrations because its failure path logs through
            // InstancePerformanceLog.
            ActionSetBaseInfo();

            // SetCompatibleTextRenderingDefault must run before the first window is created, or
            // WinForms throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // UI-thread exceptions are logged and shown, and the window keeps running; other
            // unhandled exceptions are only logged.
            Application.ThreadException += (sender, e) => ShowError(e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => DesktopIocConfig.IocConfig.InstancePerformanceLog.SaveLogError(e.ExceptionObject as Exception, "Unhandled");

            // The "sale-invoices" argument, in any letter case, opens the invoice window instead
            // of FormMain.
            var saleInvoices = args.Any(x => string.Equals(x, "sale-invoices", StringComparison.OrdinalIgnoreCase));
            DesktopIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"{cms.AppInfo} window: {(saleInvoices ? "FrmSaleAndReturnInvoices" : "FormMain")}");
            Application.Run(saleInvoices ? (Form)new FrmSaleAndReturnInvoices() : new FormMain());
        }

        /// <summary>
        /// Overwrites the tax key, memory id and API URL only with non-empty values, so configured
        /// values survive; any exception is logged and startup continues.
        /// </summary>
        private static void ActionSetBaseInfo()
        {
            try
            {
                var result = new GetBaseInfoSettingsRenderProcess().Run(new GetBaseInfoSettingsInputRenderModel());
                if (!result.IsSuccess || result.Item == null)
                    return;
                var program = DesktopIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;
                if (!string.IsNullOrEmpty(result.Item.PrivateKey)) program.TaxPrivateKey = result.Item.PrivateKey;
                if (!string.IsNullOrEmpty(result.Item.MemoryId)) program.TaxMemoryId = result.Item.MemoryId;
                if (!string.IsNullOrEmpty(result.Item.BaseUrl)) program.TaxApiUrl = result.Item.BaseUrl;
            }
            catch (Exception e)
            {
                DesktopIocConfig.IocConfig.InstancePerformanceLog.SaveLogError(e, "GetBaseInfoSettings");
            }
        }

        private static void ShowError(Exception exception)
        {
            DesktopIocConfig.IocConfig.InstancePerformanceLog.SaveLogError(exception, "Unhandled in a window action");
            MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
