namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Access token string and its expiry as a number.
/// </summary>
public class GetTokenOutputRenderModel
{
    public string Token { get; set; }
    public long ExpiresIn { get; set; }
}
