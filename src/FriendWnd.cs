using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The friends window: the player's friends, random players to befriend, the answer to the last
/// friend request, the share panel, and the friends to invite into a battle. A player in a list
/// opens its FriendDataTip.
/// </summary>
public class FriendWnd : GeneralWnd<FriendWnd>
{
    public enum WndType
    {
        FRIEND_MENU,
    }

    public GameObject m_ShareWnd;
    public UIGrid m_FriendList;
    public UIGrid m_RandomFriendList;
    public UILabel m_InputStatus;
    public GameObject m_LinkBoxBtn;
    public GameObject m_ShareBtn;
    public GameObject m_LineBtn;
    public GameObject m_TwitterBtn;
    public GameObject m_InviteBattleBtn;

    void Start()
    {
        UIEventListener.Get(m_LinkBoxBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetLinkBox());
        UIEventListener.Get(m_ShareBtn).onClick = go => m_ShareWnd.SetActive(true);
        UIEventListener.Get(m_LineBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetLineShareGift());
        UIEventListener.Get(m_TwitterBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetTwitterShareGift());
        UIEventListener.Get(m_InviteBattleBtn).onClick = go => GeneralWnd<InviteFriendBattleWnd>.Create("InviteFriendBattleWnd", "ResGUI/InviteFriendBattleWnd/");
    }

    public void Init(WndType eType)
    {
        UpdateFriendList();
        UpdateRandomFriendData(true);
    }

    public void UpdateFriendList()
    {
        FillList(m_FriendList, GData.PlayerParams.m_FriendDatas.Values);
    }

    /// <summary>Shows the random players; with bRequest, new ones are asked of the server once
    /// the time for them has come.</summary>
    public void UpdateRandomFriendData(bool bRequest)
    {
        if (bRequest && GData.PlayerParams.GetServerTimeTicks() >= GData.PlayerParams.lNextUpdateRandomFriendTime)
        {
            NetworkTask.PostPacket(new C2M_GetRandomFriend());
        }
        FillList(m_RandomFriendList, GData.PlayerParams.m_RandomFriendDatas.Values);
    }

    public void SetInputStatus(int nStringID)
    {
        m_InputStatus.text = _STRINGDATA_.GetString((uint)nStringID);
    }

    void FillList(UIGrid list, IEnumerable<CLIENT_FRIEND_DATA> friendDatas)
    {
        ListItemObj.Clear(list);
        foreach (CLIENT_FRIEND_DATA friendData in friendDatas)
        {
            CLIENT_FRIEND_DATA data = friendData;
            ListItemObj item = ListItemObj.Create(list, SVR_DEFINE.LoginID2InviteID(data.dbFriendData.lFAid).ToString(), ((FRIEND_STATUS_DEFINE_)data.dbFriendData.uStatus).ToString());
            item.name = item.m_Name.text;
            UIEventListener.Get(item.gameObject).onClick = go => GeneralWnd<FriendDataTip>.Create("FriendDataTip", "ResGUI/FriendDataTip/").Init(data);
        }
    }
}
