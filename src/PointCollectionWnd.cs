using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The point collection event (ranking eType 4). m_bOnGetDef is set while the defenders of a
/// point are asked for (the defenders button); they show in the ready window, whose battle button
/// fights them. The other buttons buy AP and ask for the accumulated item and the rank reward.
/// </summary>
public class PointCollectionWnd : EventRankWnd<PointCollectionWnd>
{
    public GameObject m_APBtn;
    public GameObject m_AccItemBtn;
    public GameObject m_RankRewardBtn;
    public GameObject m_BattleBtn;
    public GameObject m_ReadyWnd;
    public UIGrid m_DefHeroList;
    public bool m_bOnGetDef;
    public GameObject m_DefBtn;

    protected override byte RankType { get { return 4; } }

    protected override void Start()
    {
        base.Start();
        Post(m_APBtn, new C2M_BuyPointCollectionAP());
        Post(m_BattleBtn, new C2M_PointCollectionCreateBattle());
        Post(m_AccItemBtn, new C2M_GetPointCollectionAccItem());
        Post(m_RankRewardBtn, new C2M_GetPointCollectionRankReward());
        UIEventListener.Get(m_DefBtn).onClick = go =>
        {
            m_bOnGetDef = true;
            NetworkTask.PostPacket(new C2M_GetPointCollectionDef());
        };
    }

    /// <summary>bResult GETDATA_SUCCESS_TIME_OVER: the event's time is over.</summary>
    public void Init(int iActID, int bResult, RANKING_DATA cChampionData, string cChampionTalk, long lEndTime, int iMyRank, int iBannerPic)
    {
        Init(cChampionTalk, iMyRank, lEndTime, iBannerPic);
        if (bResult == (int)M2C_GetPointCollection.ResultType.GETDATA_SUCCESS_TIME_OVER)
        {
            m_TimeLeft.text = _STRINGDATA_.GetString(5494);
        }
    }

    public void SetReadyWnd(DB_POINTCOLLECTION_DEF_HERO cDefHeros)
    {
        m_ReadyWnd.SetActive(true);
        BattleWnd.ShowHeros(m_DefHeroList, new DB_HERO_DATA[] { cDefHeros.cHeroData_UF, cDefHeros.cHeroData_UB, cDefHeros.cHeroData_DF, cDefHeros.cHeroData_DB });
    }
}
