/*
 * Order line item that extends ShopOrderContentModel with a per-item AcceptSystem flag.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Shop;

public class ShopOrderContentSystemModel: ShopOrderContentModel
{
    public bool AcceptSystem { get; set; }
}
