using System;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The base of the shops of the shop street that sell the server's product lists (point, charm,
/// event and random shops): the products on sale and the heroes a purchase brought.
/// </summary>
public class ShopListWnd<T> : GeneralWnd<T> where T : ShopListWnd<T>
{
    protected DB_SHOP_ITEM_DATA[] m_ProductDatas = new DB_SHOP_ITEM_DATA[0];

    public void ObjShow(bool bShow, DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        m_ProductDatas = aProductDatas;
        gameObject.SetActive(bShow);
    }

    /// <summary>Names the heroes that a purchase brought.</summary>
    public void M2C_DrawCard(DB_HERO_DATA[] heroDatas)
    {
        string[] names = Array.ConvertAll(heroDatas, hero => _HERODATA_.GetData(hero.uXID).pName);
        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), string.Format(_STRINGDATA_.GetString(8806), string.Join(" ", names)));
    }
}
