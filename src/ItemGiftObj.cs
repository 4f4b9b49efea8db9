/*
 * Builds one item tile of a gift list from its prefab under a parent. The tile shows the item's
 * icon and count, and shows the like mark for items in likeItems. Clicks on its background go to
 * the caller's delegate, which may then call Select or CancelSelect to swap the background sprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;


public class ItemGiftObj : MonoBehaviour
{
    public UISprite m_Bg;
    public UISprite m_Icon;
    public GameObject m_Like;
    public UILabel m_ItemNum;
    
    public DB_ITEM_DATA m_ItemDBData;
    public _ITEMDATA_ m_ItemData;

    public ClickItem m_ClickItem;

    public delegate void ClickItem(ItemGiftObj r_ItemObj);

    public static ItemGiftObj Create(Transform Parent, Vector3 Pos, string sObjectName, DB_ITEM_DATA cItemData, List<uint> likeItems, ClickItem dClickItem, bool bSkill = false)
    {
        GameObject itemObj;
        ItemGiftObj cInstance;

        itemObj = GData.dataLoadManager.LoadObject("ItemGiftObj", "ResGUI/HeroWnd/");
        itemObj.transform.parent = Parent;
        itemObj.transform.localPosition = Pos;

        cInstance = itemObj.GetComponent<ItemGiftObj>();
        UIEventListener.Get(cInstance.m_Bg.gameObject).onClick = cInstance.ClickItemObj;

        NGUITools.SetActive(cInstance.gameObject, true);

        cInstance.name = sObjectName;

        cInstance.m_ItemDBData = cItemData;

        cInstance.m_ClickItem = dClickItem;

        cInstance.m_ItemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData(cItemData.uXID);

        // With bSkill the like mark is always hidden and likeItems is not read, so it may be null
        // then.
        if (!bSkill)
        {
            cInstance.m_Like.SetActive(likeItems.Contains(cInstance.m_ItemData.id));
        }
        else
        {
            cInstance.m_Like.SetActive(false);
        }

        // The count reads x then uNum, so uNum 3 shows x3.
        cInstance.m_ItemNum.text = "x" + cItemData.uNum;

        cInstance.m_Icon.LoadAndSetIconExbyItemIcon(cInstance.m_ItemData.pIcon, cInstance.m_ItemData.pPath);

        return cInstance;
    }

    public void ClickItemObj(GameObject Obj)
    {
        // A click does nothing when no delegate was given.
        if (m_ClickItem != null)
            m_ClickItem(this);
    }

    public void Select()
    {
        m_Bg.spriteName = "bg_item_icon_p";
    }

    public void CancelSelect()
    {
        m_Bg.spriteName = "bg_item_icon";
    }
}
