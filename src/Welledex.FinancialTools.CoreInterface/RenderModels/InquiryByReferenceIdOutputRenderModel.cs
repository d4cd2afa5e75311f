namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Inquiry result for one reference: uid, status, untyped data, packet type, fiscal id, a success
/// flag, and errors and warnings flattened to strings.
/// </summary>
public class InquiryByReferenceIdOutputRenderModel
{
    public string ReferenceNumber { get; set; }
    public string Uid { get; set; }
    public string Status { get; set; }
    public object Data { get; set; }
    public string PacketType { get; set; }
    public string FiscalId { get; set; }
    public bool IsSucces { get; set; }
    public string Errors { get; set; }
    public string Warnings { get; set; }
}
