/*
 * Fills the detail panel for one combine recipe and moves the combine window on to its next step.
 * SetData shows a plain result item (icon, name, description), while SetEquipData shows equipment
 * (type title, attribute icon, and rows of status lights for attack, defence, HP and critical
 * caps). Both end in SetNeedItem, which rebuilds the material list under m_Grid. The recipe stays
 * in m_CombineData until the combine click reads it to pick hero choice or the after-choice step,
 * register the back-key path and close this panel.
 */
using System.Collections.Generic;
using TELRELIN.GameData;
using UnityEngine;

public class CombineItemData : GeneralWnd<CombineItemData>
{
    /// <summary>
    /// Material entries built by SetNeedItem, kept so the next call can destroy them first.
    /// </summary>
    private List<CombineItemObj> m_CombineItemObjList = new List<CombineItemObj>();

    public UILabel m_ItemName;

    public UISprite m_Icon;

    public UILabel m_Comment;

    public UILabel m_EquipTitle;

    public UISprite m_HeroEquipType;

    //道具数据
    public _ITEMDATA_ m_ItemData;

    public _EQUIPDATA_ m_EquipData;

    public _COMBINEDATA_ m_CombineData;

    //生产按钮
    public GameObject m_btn1;

    //放弃生产按钮
    public GameObject m_btn2;

    //消耗物是否不数足
    public bool m_CheckLimit = false;

    //装备打造面板	

    public GameObject m_EquipObj;

    //道具打造面板
    public GameObject m_ItemCommon;

    //英雄装备属性提供           
    public Transform[] m_HeroEquipStatusArea;

    /// <summary>
    /// Parallel to m_HeroEquipStatusArea: index 0 is attack, 1 defence, 2 HP and 3 critical, as
    /// SetEquipData fills them.
    /// </summary>
    public UIGrid[] m_HeroEquipStatusAreaGrid;

    public UIGrid m_Grid;

    /// <summary>
    /// m_btn2 is wired to the combine action and m_btn1 to stepping back.
    /// </summary>
    private void Start()
    {
        if (m_btn2 != null)
        {
            UIEventListener.Get(m_btn2.gameObject).onClick += OnCombineClick;
        }
        if (m_btn1 != null)
        {
            UIEventListener.Get(m_btn1.gameObject).onClick += OnCancelClick;
        }
    }

    public void SetData(_COMBINEDATA_ CombineItem)
    {
        m_CombineData = CombineItem;
        m_EquipObj.SetActive(false);
        m_ItemCommon.SetActive(true);
        // The recipe's result item id must resolve in item data, since its fields are read
        // directly below.
        m_ItemData = _ITEMDATA_.GetData(m_CombineData.uCombineItemID);//打造物品信息
        m_Icon.LoadAndSetIconExbyItemIcon(m_ItemData.pIcon, m_ItemData.pPath);
        m_ItemName.text = m_ItemData.pName;
        m_Comment.text = m_ItemData.pComment;
        SetNeedItem(m_CombineData);
    }

    private void SetNeedItem(_COMBINEDATA_ combinItem)
    {

        // DestroyImmediate removes old entries at once, so the grid repositions only the new ones
        // within this same frame.
        foreach (CombineItemObj obj in m_CombineItemObjList)
        {
            DestroyImmediate(obj.gameObject);
        }
        m_CombineItemObjList.Clear();


        //打造材料
        for (int i = 0; i < combinItem.uItemID.Length; i++)
        {

            // An item id of 0 marks an unused material slot; nNums is indexed in parallel, so it
            // must be at least as long as uItemID.
            if (combinItem.uItemID[i] != 0)
            {
                // Every entry starts at the same local position; the grid reposition below lays
                // them out.
                CombineItemObj item = CombineItemObj.Create(m_Grid.transform, new Vector3(-232, 108, -1), combinItem.uItemID[i], combinItem.nNums[i], ClickItem);
                item.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                m_CombineItemObjList.Add(item);
            }


        }

        // Entries are named by item id in CombineItemObj.Create, so sorting orders them by that
        // name.
        m_Grid.sorted = true;
        m_Grid.Reposition();
    }

    //道具点击事件
    private void ClickItem(CombineItemObj obj)
    {

        MainScreen.self.OpenItemTip(obj.m_ItemData);
    }



    public void SetEquipData(_COMBINEDATA_ CombineItem)
    {
        m_CombineData = CombineItem;
        m_EquipObj.SetActive(true);
        m_ItemCommon.SetActive(false);

        _ITEMDATA_ dItem = _ITEMDATA_.GetData(m_CombineData.uCombineItemID);
        if (dItem == null)
            return;
        m_ItemData = dItem;
        // For equipment items nSPVal holds the equipment data id.
        m_EquipData = _EQUIPDATA_.GetData((uint)m_ItemData.nSPVal);
        m_Icon.LoadAndSetIconExbyItemIcon(m_ItemData.pIcon, m_ItemData.pPath);

        for (int i = 0; i < m_HeroEquipStatusAreaGrid.Length; i++)
        {

            // Clears the previous recipe's status lights: Destroy only takes effect at frame end,
            // so DetachChildren unparents them now to keep them out of the new layout.
            if (this.m_HeroEquipStatusAreaGrid[i].transform.childCount != 0)
            {
                for (int j = 0; j < m_HeroEquipStatusAreaGrid[i].transform.childCount; j++)
                {
                    GameObject child = this.m_HeroEquipStatusAreaGrid[i].transform.GetChild(j).gameObject;
                    GameObject.Destroy(child);
                }
                this.m_HeroEquipStatusAreaGrid[i].gameObject.transform.DetachChildren();
            }

        }

        // Types other than attack or defend leave the previous title text in place.
        switch ((int)m_EquipData.cType)
        {
            case (int)_EQUIPDATA_.enumType.TYPE_ATTACK:
                m_EquipTitle.text = _STRINGDATA_.GetString(1241);
                break;
            case (int)_EQUIPDATA_.enumType.TYPE_DEFEND:
                m_EquipTitle.text = _STRINGDATA_.GetString(1274);
                break;
        }
        // Attribute R, G or B picks the matching job icon from the ui_common01 atlas; other values
        // leave the icon unchanged.
        switch ((int)m_EquipData.cAttrib)
        {
            case (int)_EQUIPDATA_.enumAttrib.ATTRIB_R:
                m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_R", "ui_common01", true);
                break;
            case (int)_EQUIPDATA_.enumAttrib.ATTRIB_G:
                m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_G", "ui_common01", true);
                break;
            case (int)_EQUIPDATA_.enumAttrib.ATTRIB_B:
                m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_B", "ui_common01", true);
                break;
        }
        m_ItemName.text = m_ItemData.pName;

        // One light is created per point of the matching cap, e.g. uATKCap 3 gives three lights
        // indexed 0, 1 and 2 in the attack row; areas past index 3 are only repositioned.
        for (int i = 0; i < m_HeroEquipStatusArea.Length; i++)
        {
            switch (i)
            {
                case 0:
                    for (uint m = 0; m < m_EquipData.uATKCap; m++)
                    {
                        StatusLight.Create(m_HeroEquipStatusArea[i], 0, m, false);
                    }
                    m_HeroEquipStatusAreaGrid[i].Reposition();
                    break;
                case 1:
                    for (uint m = 0; m < m_EquipData.uDEFCap; m++)
                    {
                        StatusLight.Create(m_HeroEquipStatusArea[i], 0, m, false);
                    }
                    m_HeroEquipStatusAreaGrid[i].Reposition();
                    break;
                case 2:
                    for (uint m = 0; m < m_EquipData.uHPCap; m++)
                    {
                        StatusLight.Create(m_HeroEquipStatusArea[i], 0, m, false);
                    }
                    m_HeroEquipStatusAreaGrid[i].Reposition();
                    break;
                case 3:
                    for (uint m = 0; m < m_EquipData.uCRITCap; m++)
                    {
                        StatusLight.Create(m_HeroEquipStatusArea[i], 0, m, false);
                    }
                    m_HeroEquipStatusAreaGrid[i].Reposition();
                    break;

            }
            m_HeroEquipStatusAreaGrid[i].Reposition();
        }

        SetNeedItem(m_CombineData);

    }

    private void OnCombineClick(GameObject obj)
    {
        GData.soundManager.PlayClickNext();
        // A recipe with character limits first clears the chosen hero and opens hero selection.
        if (m_CombineData.uLimitCharID.Length > 0)
        {
            GeneralWnd<CombineWnd>.m_Self.m_ChoiceHeroID = 0;
            GeneralWnd<CombineWnd>.m_Self.ChangeCombinType(CombineWnd.CombineType.CHOICEHERO);
            MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINE_WND, BackKeys.BackBtnType.COMBINECHOICEHERO);
        }
        else
        {
            GeneralWnd<CombineWnd>.m_Self.ChangeCombinType(CombineWnd.CombineType.AFTERCHOICE);
            // The back-key entry depends on whether a hero is already chosen: 0 means none and
            // selects the confirm path, otherwise the create path.
            MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINE_WND,
                  GeneralWnd<CombineWnd>.m_Self.m_ChoiceHeroID == 0 ? BackKeys.BackBtnType.COMBINECONFIRE : BackKeys.BackBtnType.COMBINECREATE);
        }
        // Closes this panel once the window state has been switched.
        DestroyWnd();
    }


    private void OnCancelClick(GameObject obj)
    {
        GData.soundManager.PlayClickCancel();
        // Steps back through the registered back-key chain.
        MainScreen.self.m_BackKeys.PlayBack();
    }



}
