/*
 * Asks the tax service for its server information and returns the server time and public keys in
 * an ErrorExceptionResult. The constructor configures the shared TaxApiService.Instance from the
 * CMS FinancialProgram settings and keeps its TaxApis. RenderRun then makes one call and copies
 * two fields. Failures come back as IsSuccess false with a message instead of an exception.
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

public class GetServerInformationRenderProcess : RenderProcessBase<GetServerInformationInputRenderModel, GetServerInformationOutputRenderModel>, IGetServerInformationRenderProcess
{
    private readonly ITaxApis _api;
    public GetServerInformationRenderProcess()
    {
        // A non-empty TaxApiUrl selects the Init overload that takes an explicit address, while a
        // null or empty one uses the overload without it. Init runs on the shared instance every
        // time this class is constructed.
        if (!string.IsNullOrEmpty(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl))
        {
            TaxApiService.Instance.Init(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId, new SignatoryConfig(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey), new NormalProperties(),
            IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl);
        }
        else
        {
            TaxApiService.Instance.Init(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId, new SignatoryConfig(IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey),  new NormalProperties());
        }

        _api = TaxApiService.Instance.TaxApis;
    }

    public override ErrorExceptionResult<GetServerInformationOutputRenderModel> RenderRun(GetServerInformationInputRenderModel model)
    {
        var result = new ErrorExceptionResult<GetServerInformationOutputRenderModel>();

        try
        {

            // Any exception from this call or from the copies below is caught and turned into
            // IsSuccess false with the exception's message.
            var apiResult = _api.GetServerInformation();
            if (apiResult == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "out Api Is Null";
                return result;
            }

            result.Item.ServerTime = apiResult.ServerTime;
            result.Item.PublicKeys = apiResult.PublicKeys;


        }
        catch (Exception e)
        {
            result.IsSuccess = false;
            result.ErrorMessage = e.Message;
        }

        return result;
    }
}
