using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild list: the player's guild, the guild last applied to, and the button that creates a
/// guild for a player without one.
/// </summary>
public class GuildListWnd : GeneralWnd<GuildListWnd>
{
    public GameObject m_CreateGuildBtn;
    public UILabel m_MyGuildName;
    public UILabel m_AskGuildName;

    /// <summary>Opens the list; eParent is the window it was opened from.</summary>
    public void Init(BackKeys.BackBtnType eParent)
    {
        m_CreateGuildBtn.SetActive(GData.PlayerParams.m_GuildInfo == null || GData.PlayerParams.m_GuildInfo.lGid == 0);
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
    }

    public void UpdateGuildList(M2C_GuildAsk reply)
    {
        m_AskGuildName.text = reply.pNewGuildName;
    }
}
