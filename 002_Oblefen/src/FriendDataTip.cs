using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The tip about one player, opened from a list of players; its training button asks for the
/// player's own training party, to fight this player (m_lFAid) with.
/// </summary>
public class FriendDataTip : GeneralWnd<FriendDataTip>
{
    public UILabel m_InviteID;
    public GameObject m_CloseBtn;
    public GameObject m_TrainingBtn;
    public long m_lFAid;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => DestroyWnd();
        UIEventListener.Get(m_TrainingBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetTrainingHero { challenger_ID = m_lFAid });
    }

    public void Init(CLIENT_FRIEND_DATA friendData)
    {
        m_lFAid = friendData.dbFriendData.lFAid;
        m_InviteID.text = SVR_DEFINE.LoginID2InviteID(friendData.dbFriendData.lFAid).ToString();
    }

    /// <summary>The mail to the player is sent: the tip closes.</summary>
    public void SendMailResult(M2C_SendMail reply)
    {
        DestroyWnd();
    }
}
