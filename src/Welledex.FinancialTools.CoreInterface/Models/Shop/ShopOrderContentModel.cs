/*
 * One line item of a shop order: code, name, memo, unit price, measurement text and an integer
 * count.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Shop;

public class ShopOrderContentModel
{
    public string code { get; set; }
    public string name { get; set; }
    public string memo { get; set; }
    public decimal price { get; set; }
    public string measurement { get; set; }
    public int count { get; set; }
}
