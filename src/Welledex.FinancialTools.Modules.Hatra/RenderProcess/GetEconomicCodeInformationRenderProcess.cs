/*
 * Looks up taxpayer details for an economic code through the tax API client. The constructor
 * initializes the shared TaxApiService singleton from the Hatra FinancialProgram settings, using
 * TaxApiUrl when set and a fixed fallback URL otherwise, and then keeps its TaxApis handle.
 * RenderRun passes model.EconomicCode to that handle and copies the trade name, taxpayer status
 * and type, postal code and address into the result's Item. Failures come back as IsSuccess false
 * with a message instead of as exceptions.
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
    public class GetEconomicCodeInformationRenderProcess : RenderProcessBase<GetEconomicCodeInformationInputRenderModel, GetEconomicCodeInformationOutputRenderModel>, IGetEconomicCodeInformationRenderProcess
    {
        private readonly ITaxApis _api;

        /// <summary>
        /// Init runs on every construction and re-initializes the process-wide singleton.
        /// Exceptions from the settings chain or from Init are not caught here and reach the
        /// creator.
        /// </summary>
        public GetEconomicCodeInformationRenderProcess()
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
            // This is taken after Init so that _api matches the configuration just applied.
            _api = TaxApiService.Instance.TaxApis;
        }

        public override ErrorExceptionResult<GetEconomicCodeInformationOutputRenderModel> RenderRun(GetEconomicCodeInformationInputRenderModel model)
        {
            ErrorExceptionResult<GetEconomicCodeInformationOutputRenderModel> _result = new ErrorExceptionResult<GetEconomicCodeInformationOutputRenderModel>();

            try
            {

                // Any exception from here down lands in the catch and is reported through
                // ErrorMessage, including one caused by a null model or a null _result.Item.
                var _GetEconomicCodeInformationResult = _api.GetEconomicCodeInformation(model.EconomicCode);

                // A null reply from the API ends the call with IsSuccess false and a fixed
                // message, leaving Item untouched.
                if (_GetEconomicCodeInformationResult == null)
                {
                    _result.IsSuccess = false;
                    _result.ErrorMessage = "out Api Is Null";

                    return _result;

                }


                // The fields are copied one by one. IsSuccess is not set on this path, so it keeps
                // whatever value ErrorExceptionResult's constructor gives it.
                _result.Item.NameTrade = _GetEconomicCodeInformationResult.NameTrade;
                _result.Item.TaxpayerStatus = _GetEconomicCodeInformationResult.TaxpayerStatus;
                _result.Item.TaxpayerType = _GetEconomicCodeInformationResult.TaxpayerType;
                _result.Item.PostalcodeTaxpayer = _GetEconomicCodeInformationResult.PostalcodeTaxpayer;
                _result.Item.AddressTaxpayer = _GetEconomicCodeInformationResult.AddressTaxpayer;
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
