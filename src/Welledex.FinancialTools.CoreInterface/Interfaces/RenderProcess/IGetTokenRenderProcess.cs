/*
 * Contract that obtains an access token and its expiry from an empty input.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IGetTokenRenderProcess : IRenderProcessBase<GetTokenInputRenderModel, GetTokenOutputRenderModel>
{
}
