using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// A recipe in the detailed list of the combine window: the item it makes, with its name and
/// comment. The list shows only the recipes in view, so one object carries several of them
/// (CloneByComebine) and the one in view shows itself (SetCombineData).
/// </summary>
public class ItemDetailObj : MonoBehaviour
{
    public delegate void ClickItem(ItemDetailObj obj);

    public UISprite m_Bg;
    public UISprite m_Icon;
    public UILabel m_ItemName;
    public UILabel m_ItemComment;
    public Vector3 m_Center;
    public _COMBINEDATA_ m_ComebineData;
    public ClickItem m_ClickItem;

    public static ItemDetailObj CreateByComebine(Transform parentTrans, Vector3 localPos, _COMBINEDATA_ combineData, ClickItem clickItem)
    {
        ItemDetailObj obj = GData.dataLoadManager.LoadObject("ItemDetailObj", "ResGUI/CombineWnd/").GetComponent<ItemDetailObj>();
        obj.transform.parent = parentTrans;
        obj.transform.localPosition = localPos;
        NGUITools.SetActive(obj.gameObject, true);
        return obj.SetData(localPos, combineData, clickItem);
    }

    public static ItemDetailObj CloneByComebine(ItemDetailObj src, Vector3 localPos, _COMBINEDATA_ combineData, ClickItem clickItem)
    {
        ItemDetailObj clone = src.gameObject.AddComponent<ItemDetailObj>();
        clone.m_Bg = src.m_Bg;
        clone.m_Icon = src.m_Icon;
        clone.m_ItemName = src.m_ItemName;
        clone.m_ItemComment = src.m_ItemComment;
        return clone.SetData(localPos, combineData, clickItem);
    }

    ItemDetailObj SetData(Vector3 localPos, _COMBINEDATA_ combineData, ClickItem clickItem)
    {
        m_Center = localPos;
        m_ComebineData = combineData;
        m_ClickItem = clickItem;
        return this;
    }

    public void SetCombineData()
    {
        UIEventListener.Get(m_Bg.gameObject).onClick = go => m_ClickItem(this);
        _ITEMDATA_ item = _ITEMDATA_.GetData(m_ComebineData.uCombineItemID);
        m_Icon.LoadAndSetIconExbyItemIcon(item.pIcon, item.pPath);
        m_ItemName.text = item.pName;
        m_ItemComment.text = item.pComment;
    }
}
