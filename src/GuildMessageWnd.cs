using System.Collections.Generic;
using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild's message board: the messages read so far (the latest are asked for on opening), the
/// input and button for a new one, and the button for older ones while the server has more.
/// </summary>
public class GuildMessageWnd : GeneralWnd<GuildMessageWnd>
{
    public UIInput m_Input;
    public UILabel m_MsgNum;
    public GameObject m_MoreMsgBtn;
    public GameObject m_SendBtn;

    private List<DB_GUILD_MSG_DATA> m_Msgs = new List<DB_GUILD_MSG_DATA>();

    void Start()
    {
        UIEventListener.Get(m_SendBtn).onClick = go => NetworkTask.PostPacket(new C2M_SendGuildMsg { pMsg = m_Input.text });
        UIEventListener.Get(m_MoreMsgBtn).onClick = GetOldMsg;
        GetOldMsg(null);
    }

    /// <summary>Asks for the messages older than those read so far.</summary>
    void GetOldMsg(GameObject go)
    {
        NetworkTask.PostPacket(new C2M_GetOldGuildMsg { nMsgCount = m_Msgs.Count });
    }

    /// <summary>The message is posted: the input empties and the message joins the board.</summary>
    public void ResetAfterSendMsg(DB_GUILD_MSG_DATA guildMsg)
    {
        m_Input.text = string.Empty;
        m_Msgs.Add(guildMsg);
        m_MsgNum.text = m_Msgs.Count.ToString();
    }

    public void AfterGetOldMsg(DB_GUILD_MSG_DATA[] guildMsgs, bool bMoreMsg)
    {
        m_Msgs.InsertRange(0, guildMsgs);
        m_MsgNum.text = m_Msgs.Count.ToString();
        m_MoreMsgBtn.SetActive(bMoreMsg);
    }
}
