/*
 * Queries server information (server time and public keys) through a core tax API service resolved
 * from the core IoC container. It uses the URL, memory id and private key supplied in the input
 * model rather than configuration. Service failures have their details copied into the result, and
 * exceptions become a failed result with the exception message. Unlike the Pyramid-container
 * processes here, this one logs nothing.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class GetServerInformationRenderProcess : RenderProcessBase<GetServerInformationInputRenderModel,
        GetServerInformationOutputRenderModel>
            , IGetServerInformationRenderProcess
{
    public GetServerInformationRenderProcess()
    { }

    public override ErrorExceptionResult<GetServerInformationOutputRenderModel>
        RenderRun(GetServerInformationInputRenderModel model)
    {
        var result = new ErrorExceptionResult<GetServerInformationOutputRenderModel>();
        try
        {
            using ICoreTaxApiService? coreTaxApiService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>();
            // The null-forgiving operators only silence compiler warnings; any null values are
            // passed on to the service as they are.
            var resultServerOutput = coreTaxApiService.GetServerInformation(model.TaxApiUrl!, model.TaxMemoryId!,
                model.TaxPrivateKey!);
            if (resultServerOutput.IsSuccess==false)
            {
                resultServerOutput.HelperErrorExceptionResultInfoCopyto(result);
                return result;
            }

            result.Item.ServerTime = resultServerOutput.Item.ServerTime;
            result.Item.PublicKeys = resultServerOutput.Item.PublicKeys;
        }
        catch (Exception e)
        {
            result.IsSuccess = false;
            result.ErrorMessage = e.Message;
        }
        

        return result;
    }
}
