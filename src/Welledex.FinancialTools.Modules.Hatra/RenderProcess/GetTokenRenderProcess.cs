/*
 * Requests a token from the tax service and returns the token and its ExpiresIn value in an
 * ErrorExceptionResult. Construction configures the shared TaxApiService.Instance from the CMS
 * FinancialProgram settings and keeps its TaxApis. Because the settings are read in the
 * constructor, a configuration read that throws fails the constructor rather than RenderRun.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Modules.Hatra.Config.HatraIocConfig;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Properties;
using Microsoft.Extensions.DependencyInjection;

namespace Welledex.FinancialTools.Modules.Hatra.RenderProcess;

public class GetTokenRenderProcess : RenderProcessBase<GetTokenInputRenderModel, GetTokenOutputRenderModel>, IGetTokenRenderProcess
{
    private readonly ITaxApis _api;
    public GetTokenRenderProcess()
    {
        // With a TaxApiUrl set, Init also receives that address. When it is null or empty, the
        // three-argument overload is used.
        if (!string.IsNullOrEmpty(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl))
        {
            TaxApiService.Instance.Init(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId, new SignatoryConfig(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey), new NormalProperties(),
            IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl);
        }
        else
        {
            TaxApiService.Instance.Init(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId, new SignatoryConfig(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey),  new NormalProperties());
        }

        // This is read after Init, so the field holds the API object of the service as just
        // configured.
        _api = TaxApiService.Instance.TaxApis;
    }

    public override ErrorExceptionResult<GetTokenOutputRenderModel> RenderRun(GetTokenInputRenderModel model)
    {
        var result = new ErrorExceptionResult<GetTokenOutputRenderModel>();

        try
        {
            // A null reply ends the call early with IsSuccess false and the fixed message. On
            // success, IsSuccess is left as the new result had it.
            var apiResult = _api.RequestToken();
            if (apiResult == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "out Api Is Null";
                return result;
            }

            result.Item.Token = apiResult.Token;
            result.Item.ExpiresIn = apiResult.ExpiresIn;
        }
        catch (Exception e)
        {
            result.IsSuccess = false;
            result.ErrorMessage = e.Message;
        }

        return result;
    }
}
