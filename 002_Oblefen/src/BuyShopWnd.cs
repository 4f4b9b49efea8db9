/// <summary>
/// The point shop: products bought with gems.
/// </summary>
public class BuyShopWnd : ShopListWnd<BuyShopWnd>
{
}
