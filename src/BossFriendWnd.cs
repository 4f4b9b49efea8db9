using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A friend's call for help in the world boss fight: who calls, and the button that helps.
/// </summary>
public class BossFriendWnd : GeneralWnd<BossFriendWnd>
{
    public UILabel m_InviteID;
    public GameObject m_HelpBtn;

    CLIENT_FRIEND_DATA m_FriendData;

    void Start()
    {
        UIEventListener.Get(m_HelpBtn).onClick = go => NetworkTask.PostPacket(new C2M_BossFightForHelp { lFAid = m_FriendData.dbFriendData.lFAid });
    }

    public void Init(CLIENT_FRIEND_DATA friendData)
    {
        m_FriendData = friendData;
        m_InviteID.text = SVR_DEFINE.LoginID2InviteID(friendData.dbFriendData.lFAid).ToString();
    }
}
