/*
 * Contract for an inquiry by a single search date given as a string.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IInquiryByTimeRenderProcess : IRenderProcessBase<InquiryByTimeInputRenderModel, InquiryByTimeOutputRenderModel>
{
}
