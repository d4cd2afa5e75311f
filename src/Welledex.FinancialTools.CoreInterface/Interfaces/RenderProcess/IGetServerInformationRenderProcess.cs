/*
 * Contract that queries server information with the given API settings and returns server time and
 * public keys.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IGetServerInformationRenderProcess : IRenderProcessBase<GetServerInformationInputRenderModel, GetServerInformationOutputRenderModel>
{
}
