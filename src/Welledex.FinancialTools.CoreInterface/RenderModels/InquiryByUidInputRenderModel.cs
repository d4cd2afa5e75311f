namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// FormMain sets both, from the UID box and the memory id box.
/// </summary>
public class InquiryByUidInputRenderModel
{
    public string Uid { get; set; }
    public string MemoryId { get; set; }
}
