using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// An item of the bag in a list: its icon, how many there are, whether it is picked and how many
/// of it are picked.
/// </summary>
public class ItemObj : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Num;
    public UILabel m_SelectNum;
    public GameObject m_Select;
    public _ITEMDATA_ m_ItemData;
    public DB_ITEM_DATA m_ItemDBData;

    int m_nSelectNum;

    /// <summary>clickDo runs on a click, pressDo on a press (either may be null); bSelect starts it picked, bGray darkens it.</summary>
    public static ItemObj Create(Transform Parent, Vector3 Pos, DB_ITEM_DATA ItemDBData, Action<ItemObj> clickDo, Action<ItemObj> pressDo, bool bSelect, bool bGray)
    {
        ItemObj obj = GData.dataLoadManager.LoadObject("ItemObj", "ResGUI/ItemMenu/").GetComponent<ItemObj>();
        obj.transform.parent = Parent;
        obj.transform.localPosition = Pos;
        obj.m_ItemDBData = ItemDBData;
        obj.m_ItemData = _ITEMDATA_.GetData(ItemDBData.uXID);
        obj.m_Icon.LoadAndSetIconExbyItemIcon(obj.m_ItemData.pIcon, obj.m_ItemData.pPath);
        obj.m_Icon.color = bGray ? Color.gray : Color.white;
        obj.m_Num.text = ItemDBData.uNum.ToString();
        obj.m_Select.SetActive(bSelect);
        obj.SelectNum(0);
        UIEventListener.Get(obj.gameObject).onClick = go => { if (clickDo != null) clickDo(obj); };
        UIEventListener.Get(obj.gameObject).onPress = (go, bPress) => { if (bPress && pressDo != null) pressDo(obj); };
        NGUITools.SetActive(obj.gameObject, true);
        return obj;
    }

    /// <summary>Makes objs, in grid, the items of the bag as they are now, each named by its item's id.</summary>
    public static void CreateBagList(List<ItemObj> objs, UIGrid grid, Action<ItemObj> clickDo)
    {
        foreach (ItemObj obj in objs)
            DestroyImmediate(obj.gameObject);
        objs.Clear();
        foreach (DB_ITEM_DATA item in GData.PlayerParams.m_ItemDatas.Values)
        {
            objs.Add(Create(grid.transform, Vector3.zero, item, clickDo, null, false, false));
            objs[objs.Count - 1].name = item.lUniqID.ToString();
        }
        grid.Reposition();
    }

    /// <summary>The names of the items, a line each.</summary>
    public static string ItemNames(uint[] uItemIDs)
    {
        return string.Join("\n", uItemIDs.Select(id => _ITEMDATA_.GetData(id).pName));
    }

    public void Select()
    {
        m_Select.SetActive(true);
    }

    public void CancelSelect()
    {
        m_Select.SetActive(false);
    }

    public void SelectNum(int nNum)
    {
        m_nSelectNum = nNum;
        m_SelectNum.text = nNum > 0 ? nNum.ToString() : string.Empty;
    }

    public int GetSelectNum()
    {
        return m_nSelectNum;
    }
}
