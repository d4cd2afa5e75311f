using Welledex.FinancialTools.BusinessRepository.Interfaces;
using Welledex.FinancialTools.Core.BaseServices;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.Pyramid.DbContext;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.Services
{
    /// <summary>
    /// Settings are stored as GeneralSetting rows keyed by Name. SetValue keeps one row per Name by
    /// updating before it inserts.
    /// </summary>
    public class GeneralSettingService : ServiceMsSqlBase<GeneralSetting>, IGeneralSettingService
    {
        public GeneralSettingService() : base(PyramidIocConfig.IocConfig.GetInstance<IMsSqlUnitOfWork<PyramidDbContext>>())
        {
        }

        public ErrorExceptionResult<BaseInfoSettingsDtoModel> GetBaseInfo()
        {
            var result = new ErrorExceptionResult<BaseInfoSettingsDtoModel>();
            try
            {
                // ToDictionary throws if two rows share a Name. The catch turns that into a failed
                // result instead of choosing one row.
                var settings = CmsDbSet.Where(x => x.Name == GeneralSetting.NameBaseUrl || x.Name == GeneralSetting.NameMemoryId || x.Name == GeneralSetting.NamePrivateKey)
                    .ToDictionary(x => x.Name, x => x.Value);
                // A setting with no row yields null, not an error.
                result.Item.BaseUrl = settings.TryGetValue(GeneralSetting.NameBaseUrl, out var baseUrl) ? baseUrl : null;
                result.Item.MemoryId = settings.TryGetValue(GeneralSetting.NameMemoryId, out var memoryId) ? memoryId : null;
                result.Item.PrivateKey = settings.TryGetValue(GeneralSetting.NamePrivateKey, out var privateKey) ? privateKey : null;
            }
            catch (Exception e)
            {
                result.IsSuccess = false;
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        /// <summary>
        /// All three values are staged and then written in one SaveChanges. Each Description is
        /// overwritten with null.
        /// </summary>
        public ErrorExceptionResult SetBaseInfo(BaseInfoSettingsDtoModel model)
        {
            SetValue(GeneralSetting.NameBaseUrl, model.BaseUrl, null);
            SetValue(GeneralSetting.NameMemoryId, model.MemoryId, null);
            SetValue(GeneralSetting.NamePrivateKey, model.PrivateKey, null);
            return SaveChanges();
        }

        public ErrorExceptionResult SetStatusCheckService(bool status)
        {
            SetValue(GeneralSetting.NameStatusCheckService, status.ToString(), null);
            return SaveChanges();
        }

        public ErrorExceptionResult<bool> GetStatusCheckService()
        {
            var result = new ErrorExceptionResult<bool>();
            try
            {
                var value = CmsDbSet.Where(x => x.Name == GeneralSetting.NameStatusCheckService).Select(x => x.Value).FirstOrDefault();
                // A missing row or an unparseable value reads as false. Writes use bool.ToString,
                // so the stored values are "True" or "False".
                result.Item = bool.TryParse(value, out var status) && status;
            }
            catch (Exception e)
            {
                result.IsSuccess = false;
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        public ErrorExceptionResult SetStatusCheckInternet(bool status)
        {
            SetValue(GeneralSetting.NameStatusCheckInternet, status.ToString(), null);
            return SaveChanges();
        }

        public ErrorExceptionResult SetStatusCheckTaxApi(bool status, string message)
        {
            SetValue(GeneralSetting.NameStatusCheckTaxApi, status.ToString(), message);
            return SaveChanges();
        }

        /// <summary>
        /// Adds the row if Name is new, otherwise changes the tracked row. Nothing is saved here,
        /// so callers must call SaveChanges. Description is always replaced, so passing null clears
        /// it.
        /// </summary>
        private void SetValue(string name, string value, string description)
        {
            var setting = CmsDbSet.FirstOrDefault(x => x.Name == name);
            if (setting == null)
            {
                setting = new GeneralSetting { Name = name };
                CmsDbSet.Add(setting);
            }
            setting.Value = value;
            setting.Description = description;
            setting.UpdatedOn = DateTime.Now;
        }
    }
}
