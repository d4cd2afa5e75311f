namespace Welledex.FinancialTools.CoreInterface.RenderModels.Tax;

/// <summary>
/// Has no members; used only as a type argument.
/// </summary>
public class InvoiceGetAllDbOutputRenderModel
{
}
