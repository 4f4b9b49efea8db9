using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The tip about one player, opened from a list of players.
/// </summary>
public class FriendDataTip : GeneralWnd<FriendDataTip>
{
    public UILabel m_InviteID;
    public GameObject m_CloseBtn;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => DestroyWnd();
    }

    public void Init(CLIENT_FRIEND_DATA friendData)
    {
        m_InviteID.text = SVR_DEFINE.LoginID2InviteID(friendData.dbFriendData.lFAid).ToString();
    }

    /// <summary>The mail to the player is sent: the tip closes.</summary>
    public void SendMailResult(M2C_SendMail reply)
    {
        DestroyWnd();
    }
}
