/*
 * Shows one craftable recipe as an icon in the combine list, built by Create from a prefab or by
 * Clone onto an existing object's widgets. UpdateData, which must follow either, binds the click
 * and checks every material slot against the player's inventory. The icon turns gray if any
 * material falls short, and the rank label shows the result item's rank. Clicks pass this object
 * to the supplied callback.
 */
using TELRELIN.GameData;
using UnityEngine;

public class CombineItemViewObj : MonoBehaviour
{
    //物品背景
    public UISprite m_Bg = null;

    //物品图片
    public UISprite m_Icon = null;

    //物品等级图片
    public UISprite m_Star;

    public _COMBINEDATA_ m_CombineItemData;

    //物品阶数
    public UILabel m_ItemRank;

    public Vector3 m_Center;

    public delegate void ClickItem(CombineItemViewObj CombineItemViewObj);

    public ClickItem m_ClickItem = null;

    /// <summary>
    /// True when every required material is owned in enough quantity; recomputed on each
    /// UpdateData.
    /// </summary>
    private bool m_CheckItem = true;

    public static CombineItemViewObj Create(Transform parentTrans, Vector3 localPos, _COMBINEDATA_ combinItem, ClickItem clickItem)
    {
        CombineItemViewObj script = GData.dataLoadManager.LoadObject("CombineItemViewObj", "ResGUI/CombineWnd/").GetComponent<CombineItemViewObj>();
        script.transform.parent = parentTrans;
        script.transform.localPosition = localPos;
        script.m_CombineItemData = combinItem;
        script.m_ClickItem = clickItem;
        // The object is named by the result item id.
        script.name = combinItem.uCombineItemID.ToString();
        script.m_CheckItem = true;
        NGUITools.SetActive(script.gameObject, true);
        script.m_Center = localPos;
        return script;
    }

    //从源复制对象
    public static CombineItemViewObj Clone(CombineItemViewObj src, Vector3 localPos, _COMBINEDATA_ combinItem, ClickItem clickItem)
    {
        // Adds a second component onto the source object, sharing its widget references rather
        // than building new ones.
        CombineItemViewObj script = src.gameObject.AddComponent<CombineItemViewObj>();
        script.m_Bg = src.m_Bg;
        script.m_Icon = src.m_Icon;
        script.m_Star = src.m_Star;
        script.m_ItemRank = src.m_ItemRank;
        script.m_Center = localPos;
        script.m_CombineItemData = combinItem;
        script.m_ClickItem = clickItem;
        script.m_CheckItem = true;
        return script;
    }


    //物品点击
    private void ClickItemObj(GameObject obj)
    {

        if (m_ClickItem != null)
        {
            m_ClickItem(this);
        }
    }

    public void UpdateData()
    {
        // Plain assignment replaces earlier handlers on the background, so clicks go only to the
        // component updated last.
        UIEventListener.Get(m_Bg.gameObject).onClick = ClickItemObj;
        if (m_CombineItemData != null)
        {
            //消耗物资 
            m_CheckItem = true;
            // Slots with id 0 are skipped; a single short slot, e.g. owning 1 of a needed 4, is
            // enough to gray the icon.
            for (int i = 0; i < m_CombineItemData.uItemID.Length; i++)
            {
                if (m_CombineItemData.uItemID[i] != 0)
                {
                    if (GData.PlayerParams.GetItemNum(m_CombineItemData.uItemID[i]) < m_CombineItemData.nNums[i])
                    {
                        m_CheckItem = false;
                    }
                }
            }



            _ITEMDATA_ item = _ITEMDATA_.GetData(m_CombineItemData.uCombineItemID);
            // An unknown result item leaves the icon, color and rank as they were.
            if (item == null)
                return;
            //显示图片
            m_Icon.LoadAndSetIconExbyItemIcon(item.pIcon, item.pPath);
            m_Icon.color = m_CheckItem ? Color.white : Color.gray;
            m_ItemRank.text = item.cRank.ToString();
        }

    }

}
