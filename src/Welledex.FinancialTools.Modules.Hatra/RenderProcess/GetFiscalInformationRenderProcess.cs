/*
 * Fetches fiscal details for a memory id through the tax API client. Construction initializes the
 * shared TaxApiService singleton from the Hatra FinancialProgram settings, using TaxApiUrl when
 * set and a fixed fallback URL otherwise, and captures its TaxApis handle. RenderRun sends
 * model.MemoryId, then copies the trade name, fiscal status and economic code into Item. Errors
 * are returned in the result instead of thrown.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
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
    public class GetFiscalInformationRenderProcess : RenderProcessBase<GetFiscalInformationInputRenderModel, GetFiscalInformationOutputRenderModel>, IGetFiscalInformationRenderProcess
    {
        private readonly ITaxApis _api;

        /// <summary>
        /// Each instance calls Init on the process-wide singleton again. Configuration or Init
        /// exceptions propagate to the caller that creates the instance.
        /// </summary>
        public GetFiscalInformationRenderProcess()
        {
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
            // This is read only after Init so the handle reflects the settings just passed.
            _api = TaxApiService.Instance.TaxApis;
        }

        public override ErrorExceptionResult<GetFiscalInformationOutputRenderModel> RenderRun(GetFiscalInformationInputRenderModel model)
        {
            ErrorExceptionResult<GetFiscalInformationOutputRenderModel> _result = new ErrorExceptionResult<GetFiscalInformationOutputRenderModel>();

            try
            {

                // Exceptions from this call or from the copying below are caught and become
                // IsSuccess false with the exception message. A null model or a null Item ends up
                // there too.
                var _FiscalInformationResult = _api.GetFiscalInformation(model.MemoryId);

                // A null API reply yields IsSuccess false and a fixed message, and Item is left as
                // constructed.
                if (_FiscalInformationResult == null)
                {
                    _result.IsSuccess = false;
                    _result.ErrorMessage = "out Api Is Null";

                    return _result;
                }

                // This success path leaves IsSuccess at the constructor's value.
                _result.Item.NameTrade = _FiscalInformationResult.NameTrade;
                _result.Item.FiscalStatus = _FiscalInformationResult.FiscalStatus;
                _result.Item.EconomicCode = _FiscalInformationResult.EconomicCode;
            }
            catch (Exception ex)
            {
                _result.IsSuccess = false;
                _result.ErrorMessage = ex.Message;
            }

            return _result;

        }
    }
}
