using System.Collections.Generic;
using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The casino: the player's coins, the knockout stage picked (m_nSelectStage) with the player's
/// entry and bet in each stage (m_GamblerDatas), the history, the fighters to bet on, the
/// review of the top eight, the results, and the coin shop. Each button asks the server about
/// the stage picked.
/// </summary>
public class CasinoWnd : GeneralWnd<CasinoWnd>
{
    public UILabel m_CasinoCoin;
    public UILabel m_Stage;
    public GameObject m_EntryObj;
    public UIGrid m_HistoryList;
    public GameObject m_ResultArea;
    public GameObject m_CoinShopBtn;
    public GameObject m_HistoryBtn;
    public GameObject m_SignUpBtn;
    public GameObject m_FightersBtn;
    public GameObject m_ReviewBtn;
    public GameObject m_ResultBtn;
    public GameObject m_RewardBtn;

    public Dictionary<int, DB_GAMBLER_DATA> m_GamblerDatas = new Dictionary<int, DB_GAMBLER_DATA>();
    public int m_nSelectStage;

    void Start()
    {
        UIEventListener.Get(m_CoinShopBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)EShoppingType.Casino_Shop });
        UIEventListener.Get(m_HistoryBtn).onClick = go => NetworkTask.PostPacket(new C2M_CasinoGetHistory());
        UIEventListener.Get(m_SignUpBtn).onClick = go => NetworkTask.PostPacket(new C2M_SignCasinoKnockout { nStage = m_nSelectStage });
        UIEventListener.Get(m_FightersBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetBetFighterData { nStage = m_nSelectStage });
        UIEventListener.Get(m_ReviewBtn).onClick = go => NetworkTask.PostPacket(new C2M_GamblerGetReviewData { nStage = m_nSelectStage });
        UIEventListener.Get(m_ResultBtn).onClick = go => NetworkTask.PostPacket(new C2M_GamblerGetResult { nStage = m_nSelectStage });
        UIEventListener.Get(m_RewardBtn).onClick = go => NetworkTask.PostPacket(new C2M_GamblerGetReward { nStage = m_nSelectStage });
    }

    /// <summary>Bets on the stage picked, from the fighters' or the top eight's window.</summary>
    public static void Bet(GameObject go)
    {
        NetworkTask.PostPacket(new C2M_GamblerBetEntrant { nStage = m_Self.m_nSelectStage });
    }

    public void Init(M2C_GetCasinoGamblerData gamblerData)
    {
        UpdateData();
    }

    public void UpdateData()
    {
        m_CasinoCoin.text = GData.PlayerParams.m_SelfData.nCasinoCoin.ToString();
        m_Stage.text = (m_nSelectStage + 1).ToString();
        UpdateBetState();
    }

    /// <summary>Shows whether the player has entered or bet in the stage picked.</summary>
    public void UpdateBetState()
    {
        m_EntryObj.SetActive(m_GamblerDatas.ContainsKey(m_nSelectStage));
    }

    public void SetHistoryDatas(List<DB_CASINO_HISTORY_DATA> aHistoryDatas)
    {
        RankingBoardWnd.ShowLines(m_HistoryList, aHistoryDatas.Count);
    }

    public void OpenCoinShop(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.CASINO_WND, BackKeys.BackBtnType.CASINO_SHOP);
        GeneralWnd<CasinoShopWnd>.Create("CasinoShopWnd", "ResGUI/CasinoWnd/").ObjShow(true, aProductDatas);
        gameObject.SetActive(false);
    }

    /// <summary>The fighters of the stage came: the window to bet on one opens.</summary>
    public void OpenCompetitionEvent(M2C_GetBetFighterData fighterData)
    {
        GeneralWnd<BetTargetWnd>.Create("BetTargetWnd", "ResGUI/BetTargetWnd/");
    }

    public void OpenCombetitionEventForGAMING(M2C_GamblerGetReviewData reviewData)
    {
        GeneralWnd<TopEightReviewWnd>.Create("TopEightReviewWnd", "ResGUI/TopEightReviewWnd/");
    }

    public void OpenResultArea(M2C_GamblerGetResult result)
    {
        m_ResultArea.SetActive(true);
    }
}
