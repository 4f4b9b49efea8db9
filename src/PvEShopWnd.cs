/// <summary>
/// The PvE shop: products bought with PvE points (m_PvEPoint).
/// </summary>
public class PvEShopWnd : ShopListWnd<PvEShopWnd>
{
    public UILabel m_PvEPoint;

    protected override EShoppingType ShopType { get { return EShoppingType.PvE_Shop; } }
}
