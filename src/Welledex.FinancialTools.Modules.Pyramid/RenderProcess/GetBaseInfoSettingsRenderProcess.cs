/*
 * Reads the tax-related base settings through a general setting service resolved from the Pyramid
 * IoC container, and copies the base URL, memory id and private key into the output model. If the
 * service reports failure, its error details are copied into the result and the message is logged
 * as a warning. The method then returns before any Item is set.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class GetBaseInfoSettingsRenderProcess: RenderProcessBase<GetBaseInfoSettingsInputRenderModel,  GetBaseInfoSettingsOutputRenderModel>, IGetBaseInfoSettingsRenderProcess
{
    public override ErrorExceptionResult<GetBaseInfoSettingsOutputRenderModel> RenderRun(GetBaseInfoSettingsInputRenderModel model)
    {
        var result = new ErrorExceptionResult<GetBaseInfoSettingsOutputRenderModel>();
        using IGeneralSettingService generalSettingService= PyramidIocConfig.IocConfig.GetInstance<IGeneralSettingService>();
        var resultBaseInfo = generalSettingService.GetBaseInfo();
        if (!resultBaseInfo.IsSuccess)
        {
            resultBaseInfo.HelperErrorExceptionResultInfoCopyto(result);
            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
            return result;
        }

        result.Item = new GetBaseInfoSettingsOutputRenderModel()
        {
            BaseUrl = resultBaseInfo.Item.BaseUrl,
            MemoryId = resultBaseInfo.Item.MemoryId,
            PrivateKey = resultBaseInfo.Item.PrivateKey
        };
        return result;
    }
}
