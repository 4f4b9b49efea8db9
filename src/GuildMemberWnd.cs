using System.Collections.Generic;
using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild's members, or the players asking to join it (seen by its leaders): each with the
/// guild battles they have left. A player picked in the list is the one the buttons act on: a
/// member is named reserve leader or changes rank, a recruit is taken in or refused; the other
/// buttons recall the reserve leader, take the leadership, or reset it.
/// </summary>
public class GuildMemberWnd : GeneralWnd<GuildMemberWnd>
{
    public enum WNDTYPE
    {
        MEMBER,
        RECRUIT,
    }

    public GameObject m_MemberTitle;
    public GameObject m_RecruitTitle;
    public UIGrid m_MemberList;
    public GameObject m_ReserveLeaderBtn;
    public GameObject m_ChangeTypeBtn;
    public GameObject m_RecallBtn;
    public GameObject m_UsurpBtn;
    public GameObject m_ResetLeaderBtn;
    public GameObject m_AgreeBtn;
    public GameObject m_RefuseBtn;

    private long m_lSelectAid;

    void Start()
    {
        UIEventListener.Get(m_ReserveLeaderBtn).onClick = go => NetworkTask.PostPacket(new C2M_SetReserveLeader { lAid = m_lSelectAid });
        UIEventListener.Get(m_ChangeTypeBtn).onClick = go => NetworkTask.PostPacket(new C2M_ChangeMemberType { lAid = m_lSelectAid });
        UIEventListener.Get(m_RecallBtn).onClick = go => NetworkTask.PostPacket(new C2M_RecallReserveLeader());
        UIEventListener.Get(m_UsurpBtn).onClick = go => NetworkTask.PostPacket(new C2M_DoUsurpTheThrone());
        UIEventListener.Get(m_ResetLeaderBtn).onClick = go => NetworkTask.PostPacket(new C2M_ResetLeader());
        UIEventListener.Get(m_AgreeBtn).onClick = go => NetworkTask.PostPacket(new C2M_ReplyGuildRecruit { lAid = m_lSelectAid, bAgree = true });
        UIEventListener.Get(m_RefuseBtn).onClick = go => NetworkTask.PostPacket(new C2M_ReplyGuildRecruit { lAid = m_lSelectAid, bAgree = false });
    }

    public void Init(List<DB_GUILD_MEMBER_DATA> memberDatas, WNDTYPE eType)
    {
        m_MemberTitle.SetActive(eType == WNDTYPE.MEMBER);
        m_RecruitTitle.SetActive(eType == WNDTYPE.RECRUIT);
        m_ReserveLeaderBtn.SetActive(eType == WNDTYPE.MEMBER);
        m_ChangeTypeBtn.SetActive(eType == WNDTYPE.MEMBER);
        m_RecallBtn.SetActive(eType == WNDTYPE.MEMBER);
        m_UsurpBtn.SetActive(eType == WNDTYPE.MEMBER);
        m_ResetLeaderBtn.SetActive(eType == WNDTYPE.MEMBER);
        m_AgreeBtn.SetActive(eType == WNDTYPE.RECRUIT);
        m_RefuseBtn.SetActive(eType == WNDTYPE.RECRUIT);
        ListItemObj.Clear(m_MemberList);
        foreach (DB_GUILD_MEMBER_DATA member in memberDatas)
        {
            long lAid = member.lAid;
            ListItemObj item = ListItemObj.Create(m_MemberList, SVR_DEFINE.LoginID2InviteID(lAid).ToString(), member.iGuildBattleCount.ToString());
            item.name = item.m_Name.text;
            UIEventListener.Get(item.gameObject).onClick = go => m_lSelectAid = lAid;
        }
    }
}
