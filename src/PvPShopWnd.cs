/// <summary>
/// The PvP shop: products bought with PvP points (m_PvPPoint).
/// </summary>
public class PvPShopWnd : ShopListWnd<PvPShopWnd>
{
    public UILabel m_PvPPoint;

    protected override EShoppingType ShopType { get { return EShoppingType.PvP_Shop; } }
}
