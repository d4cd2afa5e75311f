/*
 * Saves the tax API base URL, memory ID and private key through the general setting service, and
 * reports whether the save succeeded.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess
{
    public class SetBaseInfoSettingsRenderProcess : RenderProcessBase<SetBaseInfoSettingsInputRenderModel, SetBaseInfoSettingsOutputRenderModel>, ISetBaseInfoSettingsRenderProcess
    {

        public override ErrorExceptionResult<SetBaseInfoSettingsOutputRenderModel> RenderRun(SetBaseInfoSettingsInputRenderModel model)
        {
            var result = new ErrorExceptionResult<SetBaseInfoSettingsOutputRenderModel>();
            using (var service = PyramidIocConfig.IocConfig.GetInstance<IGeneralSettingService>())
            {
                var data = service.SetBaseInfo(new BaseInfoSettingsDtoModel()
                {
                    BaseUrl = model.BaseUrl,
                    MemoryId = model.MemoryId,
                    PrivateKey = model.PrivateKey,
                });

                // Item is set before the success check, so a failed save still returns an item
                // with IsSuccessful false.
                result.Item = new SetBaseInfoSettingsOutputRenderModel()
                {
                    IsSuccessful = data.IsSuccess
                };
                if (!data.IsSuccess)
                {
                    // On failure the service's error details are copied into the result and logged
                    // as a warning. On success the result carries only Item.
                    data.HelperErrorExceptionResultInfoCopyto(result);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
                    return result;
                }
            }

            return result;
        }
    }
}
