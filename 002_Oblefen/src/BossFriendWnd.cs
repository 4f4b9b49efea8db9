using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A friend's call for help in the world boss fight: who calls.
/// </summary>
public class BossFriendWnd : GeneralWnd<BossFriendWnd>
{
    public UILabel m_InviteID;

    public void Init(CLIENT_FRIEND_DATA friendData)
    {
        m_InviteID.text = SVR_DEFINE.LoginID2InviteID(friendData.dbFriendData.lFAid).ToString();
    }
}
