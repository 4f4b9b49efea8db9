using System.Collections.Generic;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The item bag: every item the player has, the number of items against the limit, and the button
/// that buys more room (special product 212).
/// </summary>
public class ItemMenu : GeneralWnd<ItemMenu>
{
    public UILabel m_ItemNum;
    public UIGrid m_Grid;
    public UIDraggablePanel m_ItemObj_v2Reset;
    public GameObject m_AddItemSlotBtn;
    public DB_SHOP_ITEM_DATA m_ShopItem;
    /// <summary>How far the list was scrolled (its clip's y) when an item was used: the list comes back there.</summary>
    public float m_FocusY;

    readonly List<ItemObj> m_ItemObjs = new List<ItemObj>();
    float m_fTopY;

    void Start()
    {
        m_ShopItem = SelectNumWnd.ShowSlotBtn(212, m_AddItemSlotBtn);
        m_fTopY = m_ItemObj_v2Reset.panel.clipRange.y;
        UpdateItemNum();
        CreateItemObjs(true);
    }

    public void ObjShow(bool bShow)
    {
        gameObject.SetActive(bShow);
        if (bShow)
        {
            UpdateItemNum();
            CreateItemObjs(false);
        }
    }

    public void UpdateItemNum()
    {
        m_ItemNum.text = GData.PlayerParams.m_ItemDatas.Count + "/" + GData.PlayerParams.GetItemLimit();
    }

    /// <summary>Lists the items again: back at the top when bReset (the number of items changed), else at m_FocusY.</summary>
    public void CreateItemObjs(bool bReset)
    {
        ItemObj.CreateBagList(m_ItemObjs, m_Grid, obj => MainScreen.self.OpenItemDataWnd(BackKeys.BackBtnType.ITEM_MENU, obj.m_ItemDBData));
        Vector4 clip = m_ItemObj_v2Reset.panel.clipRange;
        m_ItemObj_v2Reset.panel.clipRange = new Vector4(clip.x, bReset ? m_fTopY : m_FocusY, clip.z, clip.w);
    }

    /// <summary>Shows the heroes that an item called up.</summary>
    public void M2C_DrawCard(DB_HERO_DATA[] heroes)
    {
        DrawCardAnim.Create(transform, new Vector3(0, 0, -400), heroes, null);
    }
}
