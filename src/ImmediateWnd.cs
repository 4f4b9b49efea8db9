using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The immediate battle event (ranking eType 9). m_IsSendGuildMsg: the guild was told of the
/// event, and its send button (m_SendGuildMsgBg) is grayed. Its buttons ask for the accumulated
/// item (the daily rank's), the rank (place) reward and the daily quest's reward.
/// </summary>
public class ImmediateWnd : EventRankWnd<ImmediateWnd>
{
    public UISprite m_SendGuildMsgBg;
    public bool m_IsSendGuildMsg;
    public GameObject m_AccItemBtn;
    public GameObject m_RankRewardBtn;
    public GameObject m_DailyQuestBtn;

    protected override byte RankType { get { return 9; } }

    protected override void Start()
    {
        base.Start();
        Post(m_AccItemBtn, new C2M_GetImmediateDailyRankData());
        Post(m_RankRewardBtn, new C2M_GetImmediatePlaceReward());
        Post(m_DailyQuestBtn, new C2M_GetImmediateDailyQuestReward());
    }

    public void Init(int cResult, RANKING_DATA cChampionData, string cChampionTalk, long lEndTime, int iMyRank, int iPicID)
    {
        Init(cChampionTalk, iMyRank, lEndTime, iPicID);
    }

    public void ReSetClearRankRewardWnd(uint uItemID, DB_IMMEDIATE_DATA aImmediateData)
    {
        ReSetClearRankRewardWnd(uItemID);
    }

    /// <summary>The event's data changed (daily quest joined): the window shows it again.</summary>
    public void ResetImmediateData()
    {
        m_EventPic.spriteName = GData.PlayerParams.m_ImmediateSchedule.iPicID.ToString();
        ResetTimeLabel();
    }
}
