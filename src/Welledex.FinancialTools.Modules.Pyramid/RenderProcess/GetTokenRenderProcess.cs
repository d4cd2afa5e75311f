/*
 * Requests an access token from the tax API through the shared TaxApiService singleton and returns
 * the token with its ExpiresIn value. The constructor initialises the singleton from the CMS
 * FinancialProgram settings and keeps its TaxApis handle. RenderRun makes one RequestToken call
 * per invocation, with no caching in this class. A null response or any exception yields IsSuccess
 * = false and a message.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Properties;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class GetTokenRenderProcess: RenderProcessBase<GetTokenInputRenderModel,  GetTokenOutputRenderModel>, IGetTokenRenderProcess
{
    private readonly ITaxApis _api;
    public GetTokenRenderProcess()
    {
        // A blank TaxApiUrl falls back to the fixed endpoint in the else branch; memory id and
        // private key come from configuration in both branches.
        if (!string.IsNullOrEmpty(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .TaxApiUrl))
        {
            TaxApiService.Instance.Init(
            PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
            new SignatoryConfig(
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey),
                new NormalProperties(),
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl);

        }
        else
        {
            TaxApiService.Instance.Init(
            PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                .TaxMemoryId,
            new SignatoryConfig(
                PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram
                    .TaxPrivateKey),
            new NormalProperties(),
                "http://master.nta.local/requestsmanager/api/");

        }


        _api = TaxApiService.Instance.TaxApis;
    }
    public override ErrorExceptionResult<GetTokenOutputRenderModel> RenderRun(GetTokenInputRenderModel model)
    {
        var result = new ErrorExceptionResult<GetTokenOutputRenderModel>();
        try
        {
            // The input model is not read; the token request depends only on how the singleton was
            // initialised.
            var data= _api.RequestToken();
            if (data==null)
            {
                // A null response is turned into a failure with a fixed message instead of being
                // mapped.
                result.IsSuccess = false;
                result.ErrorMessage = $"out Api Is Null";
                return result;
            }

            result.Item.Token = data.Token;
            result.Item.ExpiresIn = data.ExpiresIn;
        }
        catch (Exception e)
        {
            // Exception messages are passed through as the error text, with no logging.
            result.IsSuccess = false;
            result.ErrorMessage = e.Message;
        }
        return result;
    }
}
