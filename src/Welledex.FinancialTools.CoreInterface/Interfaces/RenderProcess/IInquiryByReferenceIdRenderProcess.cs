/*
 * Contract for an inquiry by a list of reference numbers that returns one inquiry output.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;

namespace Welledex.FinancialTools.CoreInterface.Interfaces;

public interface IInquiryByReferenceIdRenderProcess : IRenderProcessBase<InquiryByReferenceIdInputRenderModel, InquiryByReferenceIdOutputRenderModel>
{
}
