using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The tip about one player, opened from a list of players, with what the player may do with
/// them: ask a random player to be a friend or take the request back, answer a request, send a friend
/// a ticket, push them for AP or delete them, and ask for the player's own training party, to fight
/// this player (m_lFAid) with.
/// </summary>
public class FriendDataTip : GeneralWnd<FriendDataTip>
{
    public UILabel m_InviteID;
    public GameObject m_CloseBtn;
    public GameObject m_TrainingBtn;
    public GameObject m_AddBtn;
    public GameObject m_AgreeBtn;
    public GameObject m_RefuseBtn;
    public GameObject m_TicketBtn;
    public GameObject m_DeleteBtn;
    public GameObject m_CancelBtn;
    public GameObject m_PushBtn;
    public long m_lFAid;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => DestroyWnd();
        UIEventListener.Get(m_TrainingBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetTrainingHero { challenger_ID = m_lFAid });
        UIEventListener.Get(m_AddBtn).onClick = go => NetworkTask.PostPacket(new C2M_AddNewFriend { lInviteID = SVR_DEFINE.LoginID2InviteID(m_lFAid) });
        UIEventListener.Get(m_AgreeBtn).onClick = go => NetworkTask.PostPacket(new C2M_AgreeFriend { lFAid = m_lFAid });
        UIEventListener.Get(m_RefuseBtn).onClick = go => NetworkTask.PostPacket(new C2M_NoAgreeFriend { lFAid = m_lFAid });
        UIEventListener.Get(m_TicketBtn).onClick = go => NetworkTask.PostPacket(new C2M_FriendTicket { lFAid = m_lFAid });
        UIEventListener.Get(m_DeleteBtn).onClick = go => NetworkTask.PostPacket(new C2M_DeleteFriend { lFAid = m_lFAid });
        UIEventListener.Get(m_CancelBtn).onClick = go => NetworkTask.PostPacket(new C2M_CancelInviteFriend { lFAid = m_lFAid });
        UIEventListener.Get(m_PushBtn).onClick = go => NetworkTask.PostPacket(new C2M_PushFriend { lFAid = m_lFAid });
    }

    public void Init(CLIENT_FRIEND_DATA friendData)
    {
        m_lFAid = friendData.dbFriendData.lFAid;
        FRIEND_STATUS_DEFINE_ eStatus = (FRIEND_STATUS_DEFINE_)friendData.dbFriendData.uStatus;
        m_AddBtn.SetActive(eStatus == FRIEND_STATUS_DEFINE_._IDLE_FRIEND_);
        m_AgreeBtn.SetActive(eStatus == FRIEND_STATUS_DEFINE_._UNACCEPT_FRIEND_);
        m_RefuseBtn.SetActive(eStatus == FRIEND_STATUS_DEFINE_._UNACCEPT_FRIEND_);
        m_TicketBtn.SetActive(eStatus == FRIEND_STATUS_DEFINE_._FRIEND_);
        m_DeleteBtn.SetActive(eStatus == FRIEND_STATUS_DEFINE_._FRIEND_);
        m_PushBtn.SetActive(eStatus == FRIEND_STATUS_DEFINE_._FRIEND_);
        m_CancelBtn.SetActive(eStatus == FRIEND_STATUS_DEFINE_._INVITE_FRIEND_);
        m_InviteID.text = SVR_DEFINE.LoginID2InviteID(friendData.dbFriendData.lFAid).ToString();
    }

    /// <summary>The mail to the player is sent: the tip closes.</summary>
    public void SendMailResult(M2C_SendMail reply)
    {
        DestroyWnd();
    }
}
