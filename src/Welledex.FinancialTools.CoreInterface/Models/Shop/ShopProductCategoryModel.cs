/*
 * Serializable product category; parentId is nullable, so a category without a parent can be
 * expressed.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Shop;

[Serializable]
public class ShopProductCategoryModel
{
    public int id { get; set; }
    public int? parentId { get; set; }
    public string code { get; set; }
    public string name { get; set; }
    public string memo { get; set; }
    public string image { get; set; }
}
