using System;
using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The base of the event windows that rank their players (activity map, point collection, world
/// boss, hit wall, immediate battle): the ranking asked with the rank button (RankType is the
/// ranking's eType), the champion's words and the player's rank, the time left, the event's
/// picture, and the items that an event bonus or a rank reward just gave. An event's Start wires
/// the buttons it has of its own (AP, accumulated item, rank reward, battle) to its requests.
/// </summary>
public abstract class EventRankWnd<T> : GeneralWnd<T> where T : EventRankWnd<T>
{
    public GameObject m_RankBtn;
    public UIGrid m_RankList;
    public UILabel m_ChampionTalk;
    public UILabel m_MyRank;
    public UILabel m_TimeLeft;
    public UISprite m_EventPic;
    public UILabel m_BonusItem;
    public UILabel m_RankReward;

    protected long m_lEndTime;

    protected abstract byte RankType { get; }

    protected virtual void Start()
    {
        Post(m_RankBtn, new C2M_GetRanking { eType = RankType });
    }

    /// <summary>A click on the button sends the request.</summary>
    protected static void Post(GameObject button, ProtocolBase request)
    {
        UIEventListener.Get(button).onClick = go => NetworkTask.PostPacket(request);
    }

    protected void Init(string sChampionTalk, int iMyRank, long lEndTime, int iPicID)
    {
        ShowRank(sChampionTalk, iMyRank);
        m_lEndTime = lEndTime;
        ResetTimeLabel();
        m_EventPic.spriteName = iPicID.ToString();
    }

    protected void ShowRank(string sChampionTalk, int iMyRank)
    {
        m_ChampionTalk.text = sChampionTalk;
        m_MyRank.text = iMyRank.ToString();
    }

    public void ResetTimeLabel()
    {
        m_TimeLeft.text = new TimeSpan(Math.Max(0, m_lEndTime - GData.PlayerParams.GetServerTimeTicks())).ToString(@"d\.hh\:mm\:ss");
    }

    public void SetRankingDatas(List<RANKING_DATA> cRankingDatas, string sChampionTalk, int iMyRank)
    {
        RankingBoardWnd.ShowLines(m_RankList, cRankingDatas.Count);
        ShowRank(sChampionTalk, iMyRank);
    }

    public void ReSetChangeBonusTypeWnd(uint uItemID)
    {
        m_BonusItem.text = _ITEMDATA_.GetData(uItemID).pName;
    }

    public void ReSetClearRankRewardWnd(uint uItemID)
    {
        m_RankReward.text = _ITEMDATA_.GetData(uItemID).pName;
    }

    /// <summary>The server found the event's AP spent: the player is told so.</summary>
    public void OnGetAPBtn(GameObject go = null)
    {
        MainScreen.SendNote(9012);
    }
}
