/*
 * Fetches fiscal information for a memory id through the tax library's shared TaxApiService
 * singleton. The constructor initialises the singleton from the CMS FinancialProgram settings and
 * stores its TaxApis handle. RenderRun calls the API once per request and copies the trade name,
 * fiscal status and economic code into the result. A null response or any exception yields
 * IsSuccess = false with a message instead of propagating.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Enums;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class GetFiscalInformationRenderProcess: RenderProcessBase<GetFiscalInformationInputRenderModel,  GetFiscalInformationOutputRenderModel>, IGetFiscalInformationRenderProcess
{
    private readonly ITaxApis _api;
    public GetFiscalInformationRenderProcess()
    {
        // A blank TaxApiUrl falls back to the fixed endpoint in the else branch, while memory id
        // and private key come from configuration either way.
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


        // The handle is read after Init so RenderRun can use it directly.
        _api = TaxApiService.Instance.TaxApis;
    }
    public override ErrorExceptionResult<GetFiscalInformationOutputRenderModel> RenderRun(GetFiscalInformationInputRenderModel model)
    {
        var result = new ErrorExceptionResult<GetFiscalInformationOutputRenderModel>();
        try
        {
            // The memory id comes from the input model, so it can differ from the TaxMemoryId the
            // singleton was initialised with.
            var data= _api.GetFiscalInformation(model.MemoryId);
            if (data==null)
            {
                // A null response is treated as a failure with a fixed message, and no fields are
                // mapped.
                result.IsSuccess = false;
                result.ErrorMessage = $"out Api Is Null";
                return result;
            }

            result.Item.NameTrade = data.NameTrade;
            result.Item.FiscalStatus = data.FiscalStatus;
            result.Item.EconomicCode = data.EconomicCode;
        }
        catch (Exception e)
        {
            // Any exception, from the call or the mapping, becomes a failed result with its
            // message; nothing is logged.
            result.IsSuccess = false;
            result.ErrorMessage = e.Message;
        }
        return result;
    }
}
