using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The details of a guild of the guild list, with the button that asks to join it.
/// </summary>
public class GuildDetailWnd : GeneralWnd<GuildDetailWnd>
{
    public UILabel m_GuildName;
    public GameObject m_AskBtn;
    public GameObject m_CloseBtn;

    private long m_lGid;

    void Start()
    {
        UIEventListener.Get(m_AskBtn).onClick = go => NetworkTask.PostPacket(new C2M_GuildAsk { lGid = m_lGid });
        UIEventListener.Get(m_CloseBtn).onClick = CloseGuildDetail;
    }

    public void Init(DB_GUILD_DATA guild)
    {
        m_lGid = guild.lGid;
        m_GuildName.text = guild.pName;
    }

    public void CloseGuildDetail(GameObject go)
    {
        DestroyWnd();
    }
}
