using System;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// One choice of an item box that lets the player pick the item: its icon and name, and whether it
/// is picked.
/// </summary>
public class ItemAppointObj : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_ItemName;
    public GameObject m_Select;
    public uint m_ItemID;
    /// <summary>For a skill to learn rather than an item: its comment (empty for an item) and its data's ID.</summary>
    public string m_SpecComment = string.Empty;
    public uint m_SpecDataID;

    public static ItemAppointObj Create(Transform Parent, Vector3 Pos, uint uItemID, Action<ItemAppointObj> clickDo)
    {
        ItemAppointObj obj = GData.dataLoadManager.LoadObject("ItemAppointObj", "ResGUI/ItemAppointWnd/").GetComponent<ItemAppointObj>();
        obj.transform.parent = Parent;
        obj.transform.localPosition = Pos;
        obj.name = uItemID.ToString();
        obj.m_ItemID = uItemID;
        _ITEMDATA_ item = _ITEMDATA_.GetData(uItemID);
        obj.m_Icon.LoadAndSetIconExbyItemIcon(item.pIcon, item.pPath);
        obj.m_ItemName.text = item.pName;
        obj.m_Select.SetActive(false);
        UIEventListener.Get(obj.gameObject).onClick = go => clickDo(obj);
        NGUITools.SetActive(obj.gameObject, true);
        return obj;
    }

    /// <summary>A skill ball to learn: the ball's item, with the comment of the skill it teaches.</summary>
    public static ItemAppointObj Create(Transform Parent, Vector3 Pos, EQUIP_BUFF_SPEC_DATA specData, Action<ItemAppointObj> clickDo)
    {
        ItemAppointObj obj = Create(Parent, Pos, specData.uSkillBallID, clickDo);
        string target;
        _BUFFDATA_ buffData = EquipWndObj_Ver2.ToPartBuffData(specData.aBuffdata, out target);
        obj.m_SpecComment = TransData.GetSkill_BuffTip(buffData, specData.aBuffdata.fProb, target);
        obj.m_SpecDataID = specData.uSkillDataID;
        return obj;
    }

    public void Select()
    {
        m_Select.SetActive(true);
    }

    public void CancelSelect()
    {
        m_Select.SetActive(false);
    }
}
