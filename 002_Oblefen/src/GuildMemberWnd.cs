using System.Collections.Generic;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild's members, or the players asking to join it (seen by its leaders): each with the
/// guild battles they have left.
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

    public void Init(List<DB_GUILD_MEMBER_DATA> memberDatas, WNDTYPE eType)
    {
        m_MemberTitle.SetActive(eType == WNDTYPE.MEMBER);
        m_RecruitTitle.SetActive(eType == WNDTYPE.RECRUIT);
        ListItemObj.Clear(m_MemberList);
        foreach (DB_GUILD_MEMBER_DATA member in memberDatas)
        {
            ListItemObj.Create(m_MemberList, SVR_DEFINE.LoginID2InviteID(member.lAid).ToString(), member.iGuildBattleCount.ToString());
        }
    }
}
