/// <summary>
/// The event shop: products bought with the event's coin item.
/// </summary>
public class EventShopWnd : ShopListWnd<EventShopWnd>
{
    protected override EShoppingType ShopType { get { return EShoppingType.CoinItem_Shop; } }
}
