/*
 * Lists the player's buff items that fit one equipment slot and lets the player inject the chosen
 * item's buff into the hero's equipment. SetData builds the list and selects an entry, and
 * ClickItem changes the selection. ClickSendOne checks recycling points against the price before a
 * confirmation that leads to ConfirmToInjectSkill. Pricing, equip type and the draw animation all
 * come from the DrawEquipBuffWnd instance, which must exist while this window is used.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using System.Collections;
using TELRELIN.NetworkTasks;

public class InjectSkillWnd : GeneralWnd<InjectSkillWnd>
{
    // UI
    public UILabel m_ItemName;
    public UILabel m_ItemDetail;
    public UIGrid m_Grid;

    public GameObject m_TopArrowSignObj;
    public GameObject m_BottomArrowSignObj;

    public GameObject m_SendOneButton;


    // Data
    DB_HERO_DATA m_HeroDBData;
    /// <summary>
    /// The currently selected entry, set in SetData and replaced in ClickItem.
    /// </summary>
    ItemGiftObj m_Target;
    /// <summary>
    /// Keyed by the item's unique id as a string. ClickItem looks entries up by the clicked
    /// object's name, so each created object's name must equal its key.
    /// </summary>
    Dictionary<string, ItemGiftObj> m_ItemGiftObjs = new Dictionary<string, ItemGiftObj>();
    C2M_InjectEquipBuff.WayToDraw m_Way = C2M_InjectEquipBuff.WayToDraw.ONE;

    // Function
    public void SetData(DB_HERO_DATA cHeroDBData, byte cEquipType)
    {
        m_HeroDBData = cHeroDBData;
        UIEventListener.Get(m_SendOneButton).onClick = ClickSendOne;

        SortedList<long, DB_ITEM_DATA> sortedItemList = new SortedList<long, DB_ITEM_DATA>();
        foreach (DB_ITEM_DATA item in GData.PlayerParams.m_ItemDatas.Values)
        {
            _ITEMDATA_ cItemdata = _GAMEDATA_<uint, _ITEMDATA_>.GetData(item.uXID);

            if (cItemdata == null)
            {
                continue;
            }

            if (cItemdata.cType == 22)
            {
                if (item.aBuffdata.cItemType == cEquipType)
                {
                    sortedItemList.Add(item.lUniqID, item);
                }
            }
        }

        if (sortedItemList.Count <= 0)
        {
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(9952));
            BackKeys.self.PlayBack((GameObject)null);
            return;
        }

        foreach (KeyValuePair<long, DB_ITEM_DATA> item in sortedItemList)
        {
            string strID = item.Key.ToString();

            ItemGiftObj cItemGiftObj = ItemGiftObj.Create(m_Grid.transform, new Vector3(0, 0, -5), strID, item.Value, null, this.ClickItem, true);

            m_ItemGiftObjs.Add(strID, cItemGiftObj);
        }

        // The scroll arrows appear only when there are more than 8 entries.
        m_TopArrowSignObj.SetActive(m_ItemGiftObjs.Count > 8);
        m_BottomArrowSignObj.SetActive(m_ItemGiftObjs.Count > 8);

        m_Target = m_ItemGiftObjs.First().Value;
        m_Target.Select();

        m_ItemName.text = m_Target.m_ItemData.pName;
        string target = string.Empty;
        _BUFFDATA_ cBuffdata = ToPartBuffData(m_Target.m_ItemDBData.aBuffdata, out target);
        m_ItemDetail.text = TransData.GetSkill_BuffTip(cBuffdata, m_Target.m_ItemDBData.aBuffdata.fProb, target, 0, 0, 0, string.Empty);

        m_Grid.repositionNow = true;
    }

    /// <summary>
    /// The price comes from DrawEquipBuffWnd's recycling shop list at index cGroup minus 1, so
    /// group 2 reads entry 1. The message is built before the point check but is shown only when
    /// the player has at least that many points.
    /// </summary>
    void ClickSendOne(GameObject Obj)
    {
        byte ShopProductType = m_Target.m_ItemDBData.aBuffdata.cGroup;
        uint uToken = GeneralWnd<DrawEquipBuffWnd>.m_Self.m_RecyclingShopDatas[ShopProductType - 1].uShopProductPrice;
        string confirm = string.Empty;
        confirm = string.Format(_STRINGDATA_.GetString(9922), m_ItemName.text, uToken) + "\n\n" +
                    _STRINGDATA_.GetString(9923) + "\n\n" +
                    _STRINGDATA_.GetString(9924);

        if (GData.PlayerParams.m_SelfData.nRecyclingPoint < uToken)
        {
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(9950));
            return;
        }

        m_Way = C2M_InjectEquipBuff.WayToDraw.ONE;
        AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), confirm, ConfirmToInjectSkill);
    }

    /// <summary>
    /// Posts the inject request and starts the draw animation at once, without waiting for a reply.
    /// The black overlay's alpha tween is reset before playing so it starts from its beginning. The
    /// coroutine runs on this window, so it stops if this window's object is deactivated.
    /// </summary>
    void ConfirmToInjectSkill()
    {
        C2M_InjectEquipBuff send = new C2M_InjectEquipBuff();
        send.cType = GeneralWnd<DrawEquipBuffWnd>.m_Self.cEquipType;
        send.cWayToDraw = (byte)m_Way;
        send.lHeroUniqueID = m_HeroDBData.lUniqID;
        send.lItemUniqueID = m_Target.m_ItemDBData.lUniqID;
        NetworkTask.PostPacket(send);

        GeneralWnd<DrawEquipBuffWnd>.m_Self.m_Anim.gameObject.SetActive(true);
        GeneralWnd<DrawEquipBuffWnd>.m_Self.m_AnimBlack.gameObject.SetActive(true);
        GeneralWnd<DrawEquipBuffWnd>.m_Self.m_Anim.loop = false;
        GeneralWnd<DrawEquipBuffWnd>.m_Self.m_AnimBlack.gameObject.GetComponent<TweenAlpha>().Reset();
        GeneralWnd<DrawEquipBuffWnd>.m_Self.m_AnimBlack.gameObject.GetComponent<TweenAlpha>().Play(true);
        GeneralWnd<DrawEquipBuffWnd>.m_Self.m_Anim.Play();

        StartCoroutine(GeneralWnd<DrawEquipBuffWnd>.m_Self.PlayDrawBuff());
    }

    void ClickItem(ItemGiftObj Obj)
    {
        m_Target.CancelSelect();
        m_Target = m_ItemGiftObjs[Obj.name];
        m_Target.Select();

        m_ItemName.text = m_Target.m_ItemData.pName;
        string target = string.Empty;
        _BUFFDATA_ cBuffdata = ToPartBuffData(m_Target.m_ItemDBData.aBuffdata, out target);
        m_ItemDetail.text = TransData.GetSkill_BuffTip(cBuffdata, m_Target.m_ItemDBData.aBuffdata.fProb, target, 0, 0, 0, string.Empty);
    }

    /// <summary>
    /// Does the same conversion as the static EquipWndObj_Ver2.ToPartBuffData: fScale goes to
    /// fBuffAdd or fBuffScale according to buff type, and cloth or weapon sets the buff sign and
    /// the target string.
    /// </summary>
    public _BUFFDATA_ ToPartBuffData(DB_EQUIP_BUFF_DATA data, out string target)
    {
        target = string.Empty;

        if (data == null)
        {
            return null;
        }

        _BUFFDATA_ rData = new _BUFFDATA_();
        rData.cBuffType = data.cBufftype;

        if (_DRAWEQUIPBUFF_.ScaleMustNoDecimal(rData.cBuffType))
        {
            rData.fBuffAdd = data.fScale;
        }
        else
        {
            rData.fBuffScale = data.fScale;
        }

        rData.nBuffDur = data.nDuring;
        switch (data.cItemType)
        {
            case _EQUIPDATA_.CLOTH:
                {
                    rData.cDebuff = _BUFFDATA_.NEGATIVEBUFF;
                    target = _STRINGDATA_.GetString(4411);
                }
                break;
            case _EQUIPDATA_.WEAPON:
                {
                    rData.cDebuff = _BUFFDATA_.POSITIVEBUFF;
                    target = _STRINGDATA_.GetString(4413);
                }
                break;
            default:
                break;
        }

        return rData;
    }
}
