using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The window of a hero for sale in the shop (a SELLTYPE_COMPANION product).
/// </summary>
public class BuyShopheroData : GeneralWnd<BuyShopheroData>
{
    public UILabel m_HeroName;
    public UILabel m_Content;
    public UILabel m_Price;

    public DB_SHOP_ITEM_DATA m_ShopData;

    public void UpdateHero(DB_SHOP_ITEM_DATA data)
    {
        m_ShopData = data;
        m_HeroName.text = data.pShopProductName;
        m_Content.text = data.pShopProductContent;
        m_Price.text = data.uShopProductPrice.ToString();
    }
}
