using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The hit-wall event (ranking eType 8) and the reward its last battle gave. Its buttons buy AP,
/// fight, ask for the accumulated item and the rank reward, and open the skills (SkillAssignWnd).
/// </summary>
public class HitWallWnd : EventRankWnd<HitWallWnd>
{
    public GameObject m_APBtn;
    public GameObject m_AccItemBtn;
    public GameObject m_RankRewardBtn;
    public GameObject m_BattleBtn;
    public UILabel m_Reward;
    public GameObject m_SkillBtn;

    protected override byte RankType { get { return 8; } }

    protected override void Start()
    {
        base.Start();
        Post(m_APBtn, new C2M_BuyHitWallAP());
        Post(m_BattleBtn, new C2M_HitWallCreateBattle());
        Post(m_AccItemBtn, new C2M_GetHitWallAccItem());
        Post(m_RankRewardBtn, new C2M_GetHitWallRankReward());
        UIEventListener.Get(m_SkillBtn).onClick = go => GeneralWnd<SkillAssignWnd>.Create("SkillAssignWnd", "ResGUI/HitWallWnd/").Init(GData.PlayerParams.m_HitWallData, GData.PlayerParams.m_HitWallSchedule, 1);
    }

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
