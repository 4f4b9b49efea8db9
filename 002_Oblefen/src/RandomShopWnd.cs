/// <summary>
/// The mystery shop of the day: products that change each day.
/// </summary>
public class RandomShopWnd : ShopListWnd<RandomShopWnd>
{
}
