using System;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The base of the shops that sell the server's product lists (the point, charm, PvP, PvE, casino,
/// event and random shops): the products on sale and the heroes a purchase brought.
/// </summary>
public abstract class ShopListWnd<T> : GeneralWnd<T> where T : ShopListWnd<T>
{
    public UIGrid m_Grid;
    protected DB_SHOP_ITEM_DATA[] m_ProductDatas = new DB_SHOP_ITEM_DATA[0];

    /// <summary>The kind of shop, which is also the currency of its products.</summary>
    protected abstract EShoppingType ShopType { get; }

    public void ObjShow(bool bShow, DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        m_ProductDatas = aProductDatas;
        gameObject.SetActive(bShow);
        if (bShow)
            CreateShopObj();
    }

    /// <summary>Lists the products on sale, one ShopObj each.</summary>
    public void CreateShopObj()
    {
        ListItemObj.Clear(m_Grid);
        for (int i = 0; i < m_ProductDatas.Length; i++)
            ShopObj.Create(m_Grid.transform, m_ProductDatas[i], (byte)ShopType, (uint)i);
        m_Grid.repositionNow = true;
    }

    /// <summary>Names the heroes that a purchase brought.</summary>
    public void M2C_DrawCard(DB_HERO_DATA[] heroDatas)
    {
        string[] names = Array.ConvertAll(heroDatas, hero => _HERODATA_.GetData(hero.uXID).pName);
        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), string.Format(_STRINGDATA_.GetString(8806), string.Join(" ", names)));
    }
}
