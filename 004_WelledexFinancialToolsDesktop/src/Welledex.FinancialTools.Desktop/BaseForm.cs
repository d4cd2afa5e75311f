using System.ServiceProcess;
using System.Windows.Forms;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using static Welledex.FinancialTools.Desktop.Config.DesktopIocConfig;

namespace Welledex.FinancialTools.Desktop
{
    /// <summary>
    /// Base of the desktop forms: tells whether the worker service runs. The worker records it in the Pyramid
    /// database's GeneralSettings row StatusCheckService (true from start to stop).
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>The worker's last known status: Running while StatusCheckService is true, else Stopped.</summary>
        protected ServiceControllerStatus serviceLastStatus = ServiceControllerStatus.Stopped;

        /// <summary>Reads the worker's status into serviceLastStatus; false when it cannot be read.</summary>
        protected bool BaseServiceCheckStatus()
        {
            using (var generalSettingService = IocConfig.GetInstance<IGeneralSettingService>())
            {
                var result = generalSettingService.GetStatusCheckService();
                if (!result.IsSuccess)
                {
                    IocConfig.InstancePerformanceLog.SaveLogError($"StatusCheckService error:{result.ErrorMessage}");
                    return false;
                }
                serviceLastStatus = result.Item ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                return true;
            }
        }
    }
}
