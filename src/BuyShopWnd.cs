/// <summary>
/// The point shop: products bought with gems.
/// </summary>
public class BuyShopWnd : ShopListWnd<BuyShopWnd>
{
    protected override EShoppingType ShopType { get { return EShoppingType.PointShop; } }
}
