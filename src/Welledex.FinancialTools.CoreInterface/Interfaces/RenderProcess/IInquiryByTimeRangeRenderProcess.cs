/*
 * Contract for an inquiry over a time range that returns its own range output model.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IInquiryByTimeRangeRenderProcess : IRenderProcessBase<InquiryByTimeRangeInputRenderModel, InquiryByTimeRangeOutputRenderModel>
{
}
