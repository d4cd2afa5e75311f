/*
 * Contract for saving base info settings and returning the output model of the save.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface ISetBaseInfoSettingsRenderProcess : IRenderProcessBase<SetBaseInfoSettingsInputRenderModel, SetBaseInfoSettingsOutputRenderModel>
{
}
