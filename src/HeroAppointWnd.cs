using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// Choosing the hero that an item calls up: m_ChoiceHeroID is the hero chosen, which the use
/// button asks for.
/// </summary>
public class HeroAppointWnd : GeneralWnd<HeroAppointWnd>
{
    public uint m_ChoiceHeroID;
    public UIGrid m_HeroList;
    public GameObject m_UseBtn;

    void Start()
    {
        UIEventListener.Get(m_UseBtn).onClick = UseAppointHeroBox;
    }

    /// <summary>Lists the heroes that the item of the item window calls up (its special data's list), each named by its hero id; a click chooses one.</summary>
    public void GetHeroData()
    {
        ListItemObj.Clear(m_HeroList);
        _SPECIALITEMDATA_ data = _GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData((uint)GeneralWnd<ItemDataWnd>.m_Self.m_ItemData.nSPVal);
        foreach (int nHeroID in data.nItem)
        {
            if (nHeroID == 0)
                continue;
            uint uHeroID = (uint)nHeroID;
            ListItemObj item = ListItemObj.Create(m_HeroList, _HERODATA_.GetData(uHeroID).pName, string.Empty);
            item.name = uHeroID.ToString();
            UIEventListener.Get(item.gameObject).onClick = go => m_ChoiceHeroID = uHeroID;
        }
    }

    void UseAppointHeroBox(GameObject go)
    {
        if (m_ChoiceHeroID != 0)
            NetworkTask.PostPacket(new C2M_UseAppointHeroBox { AppointHeroBoxID = GeneralWnd<ItemDataWnd>.m_Self.m_ItemID, ChoiceHeroID = m_ChoiceHeroID });
    }
}
