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

            var ctfiApi = _api.GetServerInformation();
            if (ctfiApi == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "out Api Is Null";
                return result;
            }

            result.Item.ServerTime = ctfiApi.ServerTime;
            result.Item.PublicKeys = ctfiApi.PublicKeys;


        }
        catch (Exception e)
        {
            result.IsSuccess = false;
            result.ErrorMessage = e.Message;
        }

        return result;
    }
}
