using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The hit-wall event (ranking eType 8) and the reward its last battle gave.
/// </summary>
public class HitWallWnd : EventRankWnd<HitWallWnd>
{
    public UILabel m_Reward;

    protected override byte RankType { get { return 8; } }

    public void Init(int cResult, RANKING_DATA cChampionData, string cChampionTalk, long lEndTime, int iMyRank, int iPicID, int iReward)
    {
        Init(cChampionTalk, iMyRank, lEndTime, iPicID);
        m_Reward.text = iReward.ToString();
    }

    /// <summary>The hit-wall data changed (AP bought, skills changed): the window shows it again.</summary>
    public void Reset()
    {
        m_EventPic.spriteName = GData.PlayerParams.m_HitWallSchedule.iPicID.ToString();
        ResetTimeLabel();
    }
}
