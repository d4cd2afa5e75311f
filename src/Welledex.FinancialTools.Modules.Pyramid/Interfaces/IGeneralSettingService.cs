using Welledex.FinancialTools.CoreInterface.BaseWrapperes;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;

namespace Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

/// <summary>
/// Service over GeneralSetting rows. Only the service-check status has a getter here; the internet
/// and tax-API statuses are set-only.
/// </summary>
public interface IGeneralSettingService : IWrapperBase<GeneralSetting>
{
    ErrorExceptionResult<BaseInfoSettingsDtoModel> GetBaseInfo();
    ErrorExceptionResult SetBaseInfo(BaseInfoSettingsDtoModel model);
    ErrorExceptionResult SetStatusCheckService(bool status);
    ErrorExceptionResult<bool> GetStatusCheckService();
    ErrorExceptionResult SetStatusCheckInternet(bool status);
    ErrorExceptionResult SetStatusCheckTaxApi(bool status, string message);
}
