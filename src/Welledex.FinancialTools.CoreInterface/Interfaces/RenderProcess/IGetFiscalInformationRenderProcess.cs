/*
 * Contract that looks up fiscal details for a memory id: trade name, fiscal status and economic
 * code.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IGetFiscalInformationRenderProcess : IRenderProcessBase<GetFiscalInformationInputRenderModel, GetFiscalInformationOutputRenderModel>
{
}
