/*
 * Contract for an inquiry by uid that returns its own inquiry output model.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IInquiryByUidRenderProcess : IRenderProcessBase<InquiryByUidInputRenderModel, InquiryByUidOutputRenderModel>
{
}
