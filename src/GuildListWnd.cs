using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild list: the player's guild, the guild last applied to, the other guilds (each opens its
/// details), and the name input and button that create a guild for a player without one.
/// </summary>
public class GuildListWnd : GeneralWnd<GuildListWnd>
{
    public GameObject m_CreateGuildBtn;
    public UILabel m_MyGuildName;
    public UILabel m_AskGuildName;
    public UIInput m_GuildNameInput;
    public UIGrid m_GuildList;

    void Start()
    {
        UIEventListener.Get(m_CreateGuildBtn).onClick = go => NetworkTask.PostPacket(new C2M_CreateGuild { pName = m_GuildNameInput.text });
    }

    /// <summary>Opens the list and asks the server for it; eParent is the window it was opened from.</summary>
    public void Init(BackKeys.BackBtnType eParent)
    {
        m_CreateGuildBtn.SetActive(GData.PlayerParams.m_GuildInfo == null || GData.PlayerParams.m_GuildInfo.lGid == 0);
        NetworkTask.PostPacket(new C2M_GetGuildList());
    }

    /// <summary>The guild is created: the player enters it.</summary>
    public void CreateSuccess()
    {
        m_CreateGuildBtn.SetActive(false);
        MainScreen.self.EnterGuildWnd();
    }

    public void UpdateGuildList(M2C_GetGuildList reply)
    {
        m_MyGuildName.text = reply.myGuildInfo.pName;
        ListItemObj.Clear(m_GuildList);
        foreach (DB_GUILD_DATA guild in reply.guildList)
        {
            DB_GUILD_DATA data = guild;
            ListItemObj item = ListItemObj.Create(m_GuildList, data.pName, data.lGid.ToString());
            item.name = data.pName;
            UIEventListener.Get(item.gameObject).onClick = go => GeneralWnd<GuildDetailWnd>.Create("GuildDetailWnd", "ResGUI/GuildDetailWnd/").Init(data);
        }
    }

    public void UpdateGuildList(M2C_GuildAsk reply)
    {
        m_AskGuildName.text = reply.pNewGuildName;
    }
}
