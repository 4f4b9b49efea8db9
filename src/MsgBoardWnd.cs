using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The message board: the messages the server sent, each with its likes and like button, and the
/// input for a new one.
/// </summary>
public class MsgBoardWnd : GeneralWnd<MsgBoardWnd>
{
    public UIInput m_Input;
    public GameObject m_SendBtn;
    public UIGrid m_MsgList;

    public M2C_UpdateMsgDatas m_MsgDatas;

    void Start()
    {
        UIEventListener.Get(m_SendBtn).onClick = go => NetworkTask.PostPacket(new C2M_UpdateMsgDatas { pMsg = m_Input.text });
    }

    public void Init(M2C_UpdateMsgDatas msgDatas)
    {
        m_MsgDatas = msgDatas;
        ListItemObj.Clear(m_MsgList);
        foreach (DB_MSG_DATA msg in msgDatas.MsgDatas)
        {
            long lMsgID = msg.lMsgID;
            MsgObj item = ListItemObj.Create<MsgObj>(m_MsgList, msg.pName, msg.pMsg);
            item.m_LikeNum.text = msg.nLike.ToString();
            UIEventListener.Get(item.m_LikeBtn).onClick = go => NetworkTask.PostPacket(new C2M_MsgLike { lMsgID = lMsgID });
        }
    }

    /// <summary>The message is posted: the input empties.</summary>
    public void ResetAfterSendMsg()
    {
        m_Input.text = string.Empty;
    }
}
