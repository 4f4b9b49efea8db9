using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The player's guild: its name, the rename button while the guild may still be renamed (bit 0
/// of its flag) with the window of the new name, the auto-join switch, its boards with the input that sets them, and the buttons to
/// its members, recruits, messages, money tree, workshop and missions and to leave it.
/// </summary>
public class GuildWnd_Ver2 : GeneralWnd<GuildWnd_Ver2>
{
    public UILabel m_GuildName;
    public GameObject m_Rename;
    public GameObject m_InputRenameWnd;
    public UIInput m_RenameInput;
    public GameObject m_RenameOkBtn;
    public GameObject m_AutoJoinBtnSprite;
    public GameObject m_AutoJoinBtn;
    public UILabel m_BulletinBoard;
    public UILabel m_RecruitBoard;
    public UIInput m_BoardInput;
    public GameObject m_BulletinBoardBtn;
    public GameObject m_RecruitBoardBtn;
    public GameObject m_MemberBtn;
    public GameObject m_RecruitBtn;
    public GameObject m_MessageBtn;
    public GameObject m_MoneyTreeBtn;
    public GameObject m_WorkShopBtn;
    public GameObject m_MissionBtn;
    public GameObject m_LeaveBtn;

    void Start()
    {
        UIEventListener.Get(m_Rename).onClick = go => m_InputRenameWnd.SetActive(true);
        UIEventListener.Get(m_RenameOkBtn).onClick = go => NetworkTask.PostPacket(new C2M_RenameGuild { name = m_RenameInput.text });
        UIEventListener.Get(m_AutoJoinBtn).onClick = go => NetworkTask.PostPacket(new C2M_SetAutoJoinSwitch { bAutoJoin = !GData.PlayerParams.m_GuildInfo.bAutoJoin });
        UIEventListener.Get(m_BulletinBoardBtn).onClick = go => NetworkTask.PostPacket(new C2M_SetBulletinBoard { pBoard = m_BoardInput.text });
        UIEventListener.Get(m_RecruitBoardBtn).onClick = go => NetworkTask.PostPacket(new C2M_SetRecruitBoard { pBoard = m_BoardInput.text });
        UIEventListener.Get(m_MemberBtn).onClick = go => MainScreen.self.OpenGuildMemberWnd(false);
        UIEventListener.Get(m_RecruitBtn).onClick = go => MainScreen.self.OpenGuildMemberWnd(true);
        UIEventListener.Get(m_MessageBtn).onClick = go => MainScreen.self.OpenGuildMessageWnd();
        UIEventListener.Get(m_MoneyTreeBtn).onClick = go => NetworkTask.PostPacket(new C2M_EnablePlayMoneyTree());
        UIEventListener.Get(m_WorkShopBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetGuildTechDBData());
        UIEventListener.Get(m_MissionBtn).onClick = go => MainScreen.self.OpenGuildMissionWnd();
        UIEventListener.Get(m_LeaveBtn).onClick = go => NetworkTask.PostPacket(new C2M_DropGuild());
        Init();
    }

    public void Init()
    {
        DB_GUILD_DATA guild = GData.PlayerParams.m_GuildInfo;
        m_GuildName.text = guild.pName;
        m_Rename.SetActive((guild.flag & 1) != 0);
        m_AutoJoinBtnSprite.SetActive(guild.bAutoJoin);
        m_BulletinBoard.text = guild.pBulletinBoard;
        m_RecruitBoard.text = guild.pRecruitBoard;
    }
}
