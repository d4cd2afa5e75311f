/*
 * Serializable product record with its category id and name, image, memo, price and count. The
 * status flag defaults to true on construction.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Shop;

[Serializable]
public class ShopProductContentModel
{
    public int id { get; set; }

    public string code { get; set; }

    public string name { get; set; }

    public int catId { get; set; }

    public string cat { get; set; }

    public string image { get; set; }

    public string memo { get; set; }

    public decimal price { get; set; }

    public int count { get; set; }

    public bool status { get; set; } = true;
}
