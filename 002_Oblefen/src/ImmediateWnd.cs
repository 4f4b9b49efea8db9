using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The immediate battle event (ranking eType 9). m_IsSendGuildMsg: the guild was told of the
/// event, and its send button (m_SendGuildMsgBg) is grayed.
/// </summary>
public class ImmediateWnd : EventRankWnd<ImmediateWnd>
{
    public UISprite m_SendGuildMsgBg;
    public bool m_IsSendGuildMsg;

    protected override byte RankType { get { return 9; } }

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
