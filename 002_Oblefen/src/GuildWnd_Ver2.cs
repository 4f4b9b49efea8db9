using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The player's guild: its name, the rename button while the guild may still be renamed (bit 0
/// of its flag), and the auto-join switch.
/// </summary>
public class GuildWnd_Ver2 : GeneralWnd<GuildWnd_Ver2>
{
    public UILabel m_GuildName;
    public GameObject m_Rename;
    public GameObject m_InputRenameWnd;
    public GameObject m_AutoJoinBtnSprite;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        DB_GUILD_DATA guild = GData.PlayerParams.m_GuildInfo;
        m_GuildName.text = guild.pName;
        m_Rename.SetActive((guild.flag & 1) != 0);
        m_AutoJoinBtnSprite.SetActive(guild.bAutoJoin);
    }
}
