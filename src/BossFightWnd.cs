using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The world boss event (ranking eType 7): the ranks of the player and of the guild, the boss to
/// challenge, the report of the last fight, and the personal and guild rank rewards. Its buttons
/// buy AP, ask for the boss to challenge and fight it, and ask for the report, the accumulated
/// item and the two rank rewards.
/// </summary>
public class BossFightWnd : EventRankWnd<BossFightWnd>
{
    public GameObject m_APBtn;
    public GameObject m_AccItemBtn;
    public GameObject m_RankRewardBtn;
    public GameObject m_BattleBtn;
    public UILabel m_GuildRank;
    public UIGrid m_GuildRankList;
    public UILabel m_GuildReward;
    public GameObject m_ChallengeObj;
    public GameObject m_ReportObj;
    public GameObject m_ChallengeBtn;
    public GameObject m_ReportBtn;
    public GameObject m_GuildRewardBtn;

    protected override byte RankType { get { return 7; } }

    protected override void Start()
    {
        base.Start();
        m_ChallengeObj.SetActive(false);
        m_ReportObj.SetActive(false);
        Post(m_APBtn, new C2M_BuyBossAP());
        Post(m_ChallengeBtn, new C2M_GetChallengeBossData());
        Post(m_BattleBtn, new C2M_BossCreateBattle());
        Post(m_ReportBtn, new C2M_GetBossReport());
        Post(m_AccItemBtn, new C2M_GetBossFightAccItem());
        Post(m_RankRewardBtn, new C2M_GetBossFightRankReward());
        Post(m_GuildRewardBtn, new C2M_GetBossFightGuildRankReward());
    }

    public void Init(int iMyRank, int iGuildRank, RANKING_DATA cChampionData, string cChampionTalk)
    {
        ShowRank(cChampionTalk, iMyRank);
        m_GuildRank.text = iGuildRank.ToString();
    }

    /// <summary>The boss to challenge was sent: the challenge part shows.</summary>
    public void SetMainHeroPic(DB_BOSSFIGHT_DATA bossData)
    {
        m_ChallengeObj.SetActive(true);
    }

    public void SetBossReportData()
    {
        m_ReportObj.SetActive(GData.PlayerParams.m_BossReportData != null);
    }

    public void SetRankingDatas(List<RANKING_DATA> cRankingDatas, string sChampionTalk, int iMyRank, List<RANKING_DATA> cGuildDatas, int iMyGuildRank)
    {
        SetRankingDatas(cRankingDatas, sChampionTalk, iMyRank);
        RankingBoardWnd.ShowLines(m_GuildRankList, cGuildDatas.Count);
        m_GuildRank.text = iMyGuildRank.ToString();
    }

    public void ReSetClearRankRewardWnd(uint uItemID, bool bPersonal)
    {
        if (bPersonal)
        {
            ReSetClearRankRewardWnd(uItemID);
        }
        else
        {
            m_GuildReward.text = _ITEMDATA_.GetData(uItemID).pName;
        }
    }
}
