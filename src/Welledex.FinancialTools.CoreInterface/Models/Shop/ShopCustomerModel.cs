/*
 * Declares ShopCustomerModel, a class with no members, in the shop models namespace.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Shop;

public class ShopCustomerModel
{
}
