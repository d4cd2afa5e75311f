namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Input holding the memory id to look up.
/// </summary>
public class GetFiscalInformationInputRenderModel
{
    public string MemoryId { get; set; }
}
