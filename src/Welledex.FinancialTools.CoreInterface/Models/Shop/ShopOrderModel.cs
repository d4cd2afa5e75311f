/*
 * Shop order with the customer's name, family, mobile and address, a total amount and its line
 * items. The constructor creates an empty Products list, so a new order never has a null list
 * unless one is assigned.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Shop;

public class ShopOrderModel
{
    public ShopOrderModel()
    {
        Products = new List<ShopOrderContentModel>();
    }
    public string name { get; set; }
    public string family { get; set; }
    public string mobile { get; set; }
    public string address { get; set; }
    public decimal amount { get; set; }
    public List<ShopOrderContentModel> Products { get; set; }
}
