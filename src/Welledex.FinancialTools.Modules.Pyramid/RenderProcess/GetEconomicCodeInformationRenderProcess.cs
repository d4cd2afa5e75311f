/*
 * Looks up a taxpayer by economic code through the tax library's shared TaxApiService singleton.
 * The constructor initialises that singleton from the CMS FinancialProgram settings (memory id,
 * private key, API URL) and keeps its TaxApis handle. RenderRun then makes one call per request
 * and maps the trade name, status, type, postal code and address into the result. A null response
 * or any thrown exception becomes IsSuccess = false with a message, so nothing propagates to the
 * caller.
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

public class GetEconomicCodeInformationRenderProcess: RenderProcessBase<GetEconomicCodeInformationInputRenderModel,  GetEconomicCodeInformationOutputRenderModel>, IGetEconomicCodeInformationRenderProcess
{
    private readonly ITaxApis _api;
    /// <summary>
    /// Init is called on every construction of this class, with the same arguments the other
    /// TaxApiService-based processes here use.
    /// </summary>
    public GetEconomicCodeInformationRenderProcess()
    {
        // An empty or missing TaxApiUrl setting selects the fixed fallback endpoint in the else
        // branch; memory id and private key come from configuration in both branches.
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


        // The handle is read after Init because RenderRun uses it with no further setup.
        _api = TaxApiService.Instance.TaxApis;
    }
    public override ErrorExceptionResult<GetEconomicCodeInformationOutputRenderModel> RenderRun(GetEconomicCodeInformationInputRenderModel model)
    {
        var result = new ErrorExceptionResult<GetEconomicCodeInformationOutputRenderModel>();
        try
        {
            var data= _api.GetEconomicCodeInformation(model.EconomicCode);
            // A null answer from the API is reported as a failure with a fixed message rather than
            // mapped.
            if (data==null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = $"out Api Is Null";
                return result;
            }

            result.Item.NameTrade = data.NameTrade;
            result.Item.TaxpayerStatus = data.TaxpayerStatus;
            result.Item.TaxpayerType = data.TaxpayerType;
            result.Item.PostalcodeTaxpayer = data.PostalcodeTaxpayer;
            result.Item.AddressTaxpayer = data.AddressTaxpayer;
        }
        catch (Exception e)
        {
            // Exceptions from the API call and from the field mapping both end here, as a failed
            // result carrying the exception's message.
            result.IsSuccess = false;
            result.ErrorMessage = e.Message;
        }
        return result;
    }
}
