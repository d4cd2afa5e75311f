/*
 * Initializes the shared TaxApiService singleton from the Hatra FinancialProgram settings and
 * keeps its TaxApis handle in _api. This version takes the batch input model but returns the
 * single-invoice output model type. TaxApiUrl is used when it is non-empty; otherwise a fixed
 * fallback URL is passed to Init. RenderRun hands back a newly constructed ErrorExceptionResult as
 * it comes from its constructor.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Poco;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Hatra.Config;
using System;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Enums;

namespace Welledex.FinancialTools.Modules.Hatra.RenderProcess
{
    public class CheckInvoicesRenderProcess : RenderProcessBase<CheckInvoicesInputRenderModel, CheckInvoiceOutputRenderModel>, ICheckInvoicesRenderProcess
    {
        private readonly ITaxApis _api;

        private readonly ITaxIdGenerator _taxIdGenerator = new TaxIdGenerator(new VerhoffProvider());
        /// <summary>
        /// Every instance re-initializes the process-wide TaxApiService.Instance rather than owning
        /// its own client. Any exception from the configuration chain or from Init escapes to
        /// whoever creates this object.
        /// </summary>
        public CheckInvoicesRenderProcess()
        {

            // Only the URL argument differs between the two branches. The memory id, the
            // private-key SignatoryConfig with a null second argument, and the TceRegisterInvoice
            // properties are identical.
            if (!String.IsNullOrEmpty(HatraIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl))
            {
                TaxApiService.Instance.Init(
                        HatraIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
                        new SignatoryConfig(
                            HatraIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey, null),
                        new NormalProperties(ClientType.TceRegisterInvoice, ""),
                        HatraIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl);
            }
            else
            {

                TaxApiService.Instance.Init(
                        HatraIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
                        new SignatoryConfig(
                            HatraIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey, null),
                        new NormalProperties(ClientType.TceRegisterInvoice, ""),
                        "http://master.nta.local/requestsmanager/api/");
            }

            // This must follow Init so that the captured TaxApis handle belongs to the
            // configuration just applied.
            _api = TaxApiService.Instance.TaxApis;

        }

        public override ErrorExceptionResult<CheckInvoiceOutputRenderModel> RenderRun(CheckInvoicesInputRenderModel model)
        {
            ErrorExceptionResult<CheckInvoiceOutputRenderModel> _result = new ErrorExceptionResult<CheckInvoiceOutputRenderModel>();

            return _result;
        }
    }
}
