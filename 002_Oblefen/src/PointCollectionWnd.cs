using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The point collection event (ranking eType 4). m_bOnGetDef is set while the defenders of a
/// point are asked for; they show in the ready window before the battle.
/// </summary>
public class PointCollectionWnd : EventRankWnd<PointCollectionWnd>
{
    public GameObject m_ReadyWnd;
    public UIGrid m_DefHeroList;
    public bool m_bOnGetDef;

    protected override byte RankType { get { return 4; } }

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
