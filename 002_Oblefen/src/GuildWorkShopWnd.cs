using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild's workshop: the guild's techs and the items invested in each.
/// </summary>
public class GuildWorkShopWnd : GeneralWnd<GuildWorkShopWnd>
{
    public UIGrid m_TechList;

    void Start()
    {
        UpdateData();
    }

    public void UpdateData()
    {
        ListItemObj.Clear(m_TechList);
        foreach (DB_GTECH_DATA tech in GData.PlayerParams.m_GTechDatas)
        {
            ListItemObj.Create(m_TechList, WorkShopWnd.TechName(tech.uTechID), tech.nInvestItemCount.ToString());
        }
    }
}
