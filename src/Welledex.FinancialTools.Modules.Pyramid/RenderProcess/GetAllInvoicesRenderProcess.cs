/*
 * Lists STI transactions filtered by status, type and a date range through ISTITransactionService
 * and converts them to output models with ToDto. Service failures are copied into the result and
 * logged as a warning, and the service instance is disposed as soon as the call returns.
 */
using System.Collections.Generic;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.Pyramid.Poco;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess
{
    public class GetAllInvoicesRenderProcess : RenderProcessBase<GetAllInvoicesInputRenderModel, List<GetAllInvoicesOutputRenderModel>>, IGetAllInvoicesRenderProcess
    {
        #region ActionMembers

        public override ErrorExceptionResult<List<GetAllInvoicesOutputRenderModel>> RenderRun(GetAllInvoicesInputRenderModel model)
        {
            #region DeclareRegion

            var result = new ErrorExceptionResult<List<GetAllInvoicesOutputRenderModel>>();


            #endregion

            #region
            using (var iocGetInvoices = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            {
                // The model's filters are passed on without checks here, so a null model throws
                // NullReferenceException at this line.
                var resultFromPyramid = iocGetInvoices.GetAll(model.Status, model.Type, model.FromDate, model.ToDate);
                if (resultFromPyramid.IsSuccess == false)
                {
                    resultFromPyramid.HelperErrorExceptionResultInfoCopyto(result);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
                    return result;
                }

                // The whole list is converted in one ToDto call, and Item is set only on the
                // success path, so after a failure it keeps its default value.
                result.Item = resultFromPyramid.Item.ToDto();

            }
            #endregion
            #region EndRegion

            return result;

            #endregion

        }

        #endregion
    }
}
