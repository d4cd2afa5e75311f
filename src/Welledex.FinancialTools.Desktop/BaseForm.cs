using System.ServiceProcess;
using System.Windows.Forms;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using static Welledex.FinancialTools.Desktop.Config.DesktopIocConfig;

namespace Welledex.FinancialTools.Desktop
{
    public class BaseForm : Form
    {
        /// <summary>
        /// Stopped until the first successful check.
        /// </summary>
        protected ServiceControllerStatus serviceLastStatus = ServiceControllerStatus.Stopped;

        protected bool BaseServiceCheckStatus()
        {
            using (var generalSettingService = IocConfig.GetInstance<IGeneralSettingService>())
            {
                var result = generalSettingService.GetStatusCheckService();
                // On failure the last known status is kept and false is returned.
                if (!result.IsSuccess)
                {
                    IocConfig.InstancePerformanceLog.SaveLogError($"StatusCheckService error:{result.ErrorMessage}");
                    return false;
                }
                // Only Running or Stopped is ever stored here.
                serviceLastStatus = result.Item ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                return true;
            }
        }
    }
}
