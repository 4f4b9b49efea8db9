/// <summary>
/// The casino's coin shop: products bought with casino coins (m_CasinoCoin).
/// </summary>
public class CasinoShopWnd : ShopListWnd<CasinoShopWnd>
{
    public UILabel m_CasinoCoin;

    protected override EShoppingType ShopType { get { return EShoppingType.Casino_Shop; } }
}
