using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild's workshop: the guild's techs and the items invested in each; a tech clicked is
/// researched.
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
            uint uTechID = tech.uTechID;
            ListItemObj item = ListItemObj.Create(m_TechList, WorkShopWnd.TechName(uTechID), tech.nInvestItemCount.ToString());
            UIEventListener.Get(item.gameObject).onClick = go => NetworkTask.PostPacket(new C2M_GuildTechResearch { uTechID = uTechID });
        }
    }
}
