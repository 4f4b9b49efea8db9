using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// The workshop: the techs the player has researched, and the next level of each personal tech
/// line, which a click researches. Its reset button forgets every tech.
/// </summary>
public class WorkShopWnd : GeneralWnd<WorkShopWnd>
{
    public UIGrid m_TechList;
    public UIGrid m_ResearchList;
    public GameObject m_ResetBtn;

    void Start()
    {
        UIEventListener.Get(m_ResetBtn).onClick = go => NetworkTask.PostPacket(new C2M_TechReset());
        UpdateData();
    }

    public void UpdateData()
    {
        ListItemObj.Clear(m_TechList);
        foreach (DB_TECH_DATA tech in GData.PlayerParams.m_TechDatas)
        {
            ListItemObj.Create(m_TechList, TechName(tech.uTechID), string.Empty);
        }
        ListItemObj.Clear(m_ResearchList);
        foreach (_WORKSHOPDATA_ line in _WORKSHOPDATA_.GetDataList())
        {
            if (line.cLv != 1 || line.ShopType == _WORKSHOPDATA_.SHOP_TYPE.GUILD)
                continue;
            uint uMax = GData.PlayerParams.GetMaxLevelTechID(line.id);
            uint uNext = uMax == 0 ? line.id : uMax + 1;
            _WORKSHOPDATA_ next = _WORKSHOPDATA_.GetData(uNext);
            if (next == null || next.cLv != uNext + 1 - line.id)
                continue;
            UIEventListener.Get(ListItemObj.Create(m_ResearchList, TechName(uNext), string.Empty).gameObject).onClick = go =>
                NetworkTask.PostPacket(new C2M_TechResearch { uTechID = uNext });
        }
    }

    /// <summary>The techs were reset: the list shows what is left.</summary>
    public void ResetData()
    {
        UpdateData();
    }

    /// <summary>A tech's name and level, as the workshops list it.</summary>
    public static string TechName(uint uTechID)
    {
        _WORKSHOPDATA_ tech = _WORKSHOPDATA_.GetData(uTechID);
        return tech == null ? uTechID.ToString() : tech.pName + " " + _STRINGDATA_.GetString(177) + tech.cLv;
    }
}
