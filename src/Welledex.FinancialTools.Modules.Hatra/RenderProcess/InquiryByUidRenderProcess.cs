/*
 * Looks up one submission at the tax service by its Uid and memory id and returns the matching
 * records as output models in ListItems. Construction configures the shared TaxApiService.Instance
 * from the CMS FinancialProgram settings and keeps its TaxApis. RenderRun wraps the input in a
 * one-element list, calls the batch inquiry and copies each returned record. A null reply or any
 * exception becomes IsSuccess false with a message.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using static Welledex.FinancialTools.Modules.Hatra.Config.HatraIocConfig;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Properties;
using Microsoft.Extensions.DependencyInjection;

namespace Welledex.FinancialTools.Modules.Hatra.RenderProcess;

public class InquiryByUidRenderProcess : RenderProcessBase<InquiryByUidInputRenderModel, InquiryByUidOutputRenderModel>, IInquiryByUidRenderProcess
{
    private readonly ITaxApis _api;
    public InquiryByUidRenderProcess()
    {
        // Init runs on the shared instance each time this class is built, with the address
        // argument passed only when TaxApiUrl is non-empty.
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

    public override ErrorExceptionResult<InquiryByUidOutputRenderModel> RenderRun(InquiryByUidInputRenderModel model)
    {
        var result = new ErrorExceptionResult<InquiryByUidOutputRenderModel>();

        try
        {
            // model.MemoryId fills the fiscal id position of the pair, and the batch API receives
            // a list holding just this one pair.
            var uidAndFiscalId = new UidAndFiscalId(model.Uid, model.MemoryId);
            var apiResult = _api.InquiryByUidAndFiscalId(new List<UidAndFiscalId> { uidAndFiscalId });
            if (apiResult == null)
            {
                result.IsSuccess = false;
                result.ErrorMessage = "out Api Is Null";
                return result;
            }

            // Although one pair is sent, the reply is iterated in full, so every returned record,
            // zero or more, becomes its own ListItems entry.
            foreach (var item in apiResult)
            {
                result.ListItems.Add(new InquiryByUidOutputRenderModel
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
