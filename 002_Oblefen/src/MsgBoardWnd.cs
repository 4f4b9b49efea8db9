using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The message board: the messages the server sent and the input for a new one.
/// </summary>
public class MsgBoardWnd : GeneralWnd<MsgBoardWnd>
{
    public UIInput m_Input;

    public M2C_UpdateMsgDatas m_MsgDatas;

    public void Init(M2C_UpdateMsgDatas msgDatas)
    {
        m_MsgDatas = msgDatas;
    }

    /// <summary>The message is posted: the input empties.</summary>
    public void ResetAfterSendMsg()
    {
        m_Input.text = string.Empty;
    }
}
