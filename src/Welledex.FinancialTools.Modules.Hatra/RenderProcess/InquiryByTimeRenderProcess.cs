/*
 * Queries the tax service for records at a single search date and returns each one as an output
 * model in ListItems. The constructor configures the shared TaxApiService.Instance from the CMS
 * FinancialProgram settings and keeps its TaxApis, which RenderRun uses for one InquiryByTime
 * call. Errors are reported through IsSuccess and ErrorMessage rather than thrown.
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

public class InquiryByTimeRenderProcess : RenderProcessBase<InquiryByTimeInputRenderModel, InquiryByTimeOutputRenderModel>, IInquiryByTimeRenderProcess
{
    private readonly ITaxApis _api;
    public InquiryByTimeRenderProcess()
    {

        // A non-empty TaxApiUrl adds the address to Init, while a null or empty one uses the
        // overload without it. The settings are read here, so problems with them surface when the
        // process is built.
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

    public override ErrorExceptionResult<InquiryByTimeOutputRenderModel> RenderRun(InquiryByTimeInputRenderModel model)
    {
        var result = new ErrorExceptionResult<InquiryByTimeOutputRenderModel>();

        try
        {

            // Only model.SearchDate is sent, and the reply is either a collection of records or
            // null.
            var apiResult = _api.InquiryByTime(model.SearchDate);

            if (apiResult == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "out Api Is Null";
                return result;
            }

            // Each record's six fields go into a new output model appended in order, so two
            // records yield two ListItems and an empty reply yields none.
            foreach (var item in apiResult)
            {
                result.ListItems.Add(new InquiryByTimeOutputRenderModel
                {
                    ReferenceNumber = item.ReferenceNumber,
                    Uid = item.Uid,
                    Status = item.Status,
                    Data = item.Data,
                    PacketType = item.PacketType,
                    FiscalId = item.FiscalId
                });
            }
        }
        catch (Exception e)
        {
            result.IsSuccess = false;
            result.ErrorMessage = e.Message;
        }

        return result;
    }
}
