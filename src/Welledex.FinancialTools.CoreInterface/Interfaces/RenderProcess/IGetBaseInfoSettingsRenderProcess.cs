/*
 * Contract that reads the stored base URL, memory id and private key from an empty input.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IGetBaseInfoSettingsRenderProcess : IRenderProcessBase<GetBaseInfoSettingsInputRenderModel, GetBaseInfoSettingsOutputRenderModel>
{
}
