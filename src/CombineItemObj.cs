/*
 * One required material entry in a recipe panel, built by Create from the CombineItemObj prefab
 * under a parent grid. It shows the owned count through a format string and the required count as
 * "X" followed by the number. The icon is greyed when the player owns fewer than needed, and
 * clicking the background passes the entry to the supplied callback.
 */
using TELRELIN.GameData;
using UnityEngine;

public class CombineItemObj : GeneralWnd<CombineItemObj>
{
    //道具背景
    public UISprite m_Bg;

    //道具图片
    public UISprite m_Icon;
  

    public UISprite m_TransverseBg;

    public UILabel m_ItemNum;

    public UILabel m_ItemNeedNum;

    public _ITEMDATA_ m_ItemData;

    public uint m_ItemIDData;

    public delegate void ClickItem(CombineItemObj itemObj);

    public ClickItem m_ClickItem = null;

    void Start()
    {
        UIEventListener.Get(m_Bg.gameObject).onClick = ClickItemObj;
    }

    //添加打造物资试图对象
    public static CombineItemObj Create(Transform parent, Vector3 pos, uint ItemID, int Num, ClickItem ClickItem)
    {
        CombineItemObj wnd = GData.dataLoadManager.LoadObject("CombineItemObj", "ResGUI/CombineWnd/").GetComponent<CombineItemObj>();
        wnd.transform.parent = parent;
        wnd.transform.localPosition = pos;
        wnd.m_ClickItem = ClickItem;
        wnd.m_ItemIDData = ItemID;
        NGUITools.SetActive(wnd.gameObject, true);
        wnd.m_ItemData = _ITEMDATA_.GetData(ItemID);
        wnd.m_ItemNum.text = string.Format(_STRINGDATA_.GetString(8618), GData.PlayerParams.GetItemNum(ItemID));
        wnd.m_ItemNeedNum.text = "X" + Num.ToString();
        wnd.m_Icon.LoadAndSetIconExbyItemIcon(wnd.m_ItemData.pIcon, wnd.m_ItemData.pPath);
        // Named by item id so a sorted grid orders entries by it.
        wnd.gameObject.name = ItemID.ToString();
        // E.g. owning 2 of a needed 3 gives a gray icon, while owning 3 or more gives white.
        wnd.m_Icon.color = (GData.PlayerParams.GetItemNum(ItemID) < Num) ? Color.gray : Color.white; 
        return wnd;
    }

    //打造物品点击
    private void ClickItemObj(GameObject obj)
    {
        if (m_ClickItem != null)
        {
            m_ClickItem(this);
        }
        
    }
}
