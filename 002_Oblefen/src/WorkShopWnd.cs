using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The workshop: the techs the player has researched.
/// </summary>
public class WorkShopWnd : GeneralWnd<WorkShopWnd>
{
    public UIGrid m_TechList;

    void Start()
    {
        UpdateData();
    }

    public void UpdateData()
    {
        ListItemObj.Clear(m_TechList);
        foreach (DB_TECH_DATA tech in GData.PlayerParams.m_TechDatas)
        {
            ListItemObj.Create(m_TechList, TechName(tech.uTechID), string.Empty);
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
