using System.Collections.Generic;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The friends to invite into a battle, asked for as it opens, kept by invite ID (g_FriendDatas)
/// with the stamp of the list the server sent (g_stamp).
/// </summary>
public class InviteFriendBattleWnd : GeneralWnd<InviteFriendBattleWnd>
{
    public static Dictionary<long, CLIENT_FRIEND_DATA> g_FriendDatas = new Dictionary<long, CLIENT_FRIEND_DATA>();
    public static long g_stamp;

    public UIGrid m_FriendList;

    void Start()
    {
        NetworkTask.PostPacket(new C2M_GetInviteBattleFriend());
    }

    public void ObjShow(bool bShow)
    {
        gameObject.SetActive(bShow);
        ListItemObj.Clear(m_FriendList);
        foreach (long lInviteID in g_FriendDatas.Keys)
        {
            ListItemObj.Create(m_FriendList, lInviteID.ToString(), string.Empty);
        }
    }
}
