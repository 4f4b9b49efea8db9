/// <summary>
/// The mystery shop of the day: products that change each day.
/// </summary>
public class RandomShopWnd : ShopListWnd<RandomShopWnd>
{
    protected override EShoppingType ShopType { get { return EShoppingType.Random_Shop; } }
}
