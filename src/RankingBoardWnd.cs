using System.Collections.Generic;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The ranking board: the ranking of the type shown (nowType, asked for when the board opens)
/// with the champion's words.
/// </summary>
public class RankingBoardWnd : GeneralWnd<RankingBoardWnd>
{
    public UIGrid m_RankList;
    public UILabel m_ChampionTalk;
    public byte nowType;

    void Start()
    {
        NetworkTask.PostPacket(new C2M_GetRanking { eType = nowType });
    }

    public void SetRankingDatas(byte eType, List<RANKING_DATA> cRankingDatas, string sChampionTalk)
    {
        nowType = eType;
        ShowLines(m_RankList, cRankingDatas.Count);
        m_ChampionTalk.text = sChampionTalk;
    }

    /// <summary>Fills a list with nCount lines numbered from 1, one for each entry of a ranking.</summary>
    public static void ShowLines(UIGrid list, int nCount)
    {
        ListItemObj.Clear(list);
        for (int i = 1; i <= nCount; i++)
        {
            ListItemObj.Create(list, i.ToString(), string.Empty);
        }
    }
}
