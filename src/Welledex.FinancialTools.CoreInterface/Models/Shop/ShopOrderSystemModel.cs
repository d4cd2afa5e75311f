/*
 * System-side order with an OrderId and AcceptSystem flag, plus the customer fields and amount of
 * ShopOrderModel. It does not inherit from that class. InsertDate defaults to local DateTime.Now
 * rather than UTC, and Products starts as an empty list of system line items.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Shop;

public class ShopOrderSystemModel
{
    public ShopOrderSystemModel()
    {
        Products = new List<ShopOrderContentSystemModel>();
    }
    public string OrderId { get; set; }
    public bool AcceptSystem { get; set; }
    public string name { get; set; }
    public string family { get; set; }
    public string mobile { get; set; }
    public string address { get; set; }
    public decimal amount { get; set; }
    public DateTime InsertDate { get; set; } = DateTime.Now;
    public List<ShopOrderContentSystemModel> Products { get; set; }
}
