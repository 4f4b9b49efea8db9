/*
 * Shows the hero pool of a card draw: the heroes that can come out and the chance of each star
 * rank. CreateNew loads and parents the window hidden, keeps it in the static m_Self and decides
 * whether the rule and reset buttons are shown. One of the CreateHeroBallNew overloads then opens
 * it, clears earlier rows and fills two grids with hero balls and per-rank odds rows. The second
 * overload also counts remaining copies per hero and stores the number of draws made in
 * totalTimes, which the reset button reads before asking the server to reset the pool.
 */
using System.Collections.Generic;
using TELRELIN;
using UnityEngine;

public class DrawHeroMenuWnd : MonoBehaviour
{
    public enum DrawType
    {
        MONEY,      //金券
        LINK,       //友情
        POINT       //积分
    }

	public static DrawHeroMenuWnd m_Self;

    public List<HeroMenuBall> m_HeroBallList = new List<HeroMenuBall>();
    public List<DrawCardOdds> m_DrawCardOddsList = new List<DrawCardOdds>();
    public UIGrid m_MenuBallGrid;
    public UIGrid m_DrawCardOddsGrid;

    public GameObject m_RuleBtn;
    public GameObject m_ResetBtn;
    public UISprite m_ResetBtnPic;
    /// <summary>
    /// Sum of draws made in the special pool, set by the second CreateHeroBallNew; zero greys out
    /// the reset button and makes a click on it do nothing.
    /// </summary>
    private int totalTimes = 0;

    public UIDraggablePanel m_DragPanel;

    private void Start()
    {
        UIEventListener.Get(m_ResetBtn).onClick += ResetDrawPool;
        UIEventListener.Get(m_RuleBtn).onClick += OnRuleShow;
    }

    public static DrawHeroMenuWnd CreateNew(Transform parentTrans, Vector3 localPos, byte currencyType)
    {
        DrawHeroMenuWnd obj = null;
        // In the JP build, currency types 0 and 1 use their own prefab and keep the rule and reset
        // buttons; every other case uses the common prefab and hides both buttons before
        // returning.
        if (GData.CheckCountry_JP())
        {
            if (currencyType == 0 || currencyType == 1)
            {
                obj = GData.dataLoadManager.LoadObject("DrawHeroMenuWnd_JP", "ResGUI/HeroWnd/").GetComponent<DrawHeroMenuWnd>();
            }
            else
            {
                obj = GData.dataLoadManager.LoadObject("DrawHeroMenuWnd", "ResGUI/HeroWnd/").GetComponent<DrawHeroMenuWnd>();
            }
        }
        else
        {
            obj = GData.dataLoadManager.LoadObject("DrawHeroMenuWnd", "ResGUI/HeroWnd/").GetComponent<DrawHeroMenuWnd>();
        }
        obj.transform.parent = parentTrans;
        obj.transform.localPosition = localPos;
        m_Self = obj;
        // Children are switched on recursively, then the root itself is hidden until a
        // CreateHeroBallNew call shows it.
        NGUITools.SetActive(obj.gameObject, true);
        obj.gameObject.SetActive(false);
         if (GData.CheckCountry_JP())
        {
             if (currencyType == 0 || currencyType == 1)
                 return obj;
        }
        obj.m_RuleBtn.SetActive(false);
        obj.m_ResetBtn.SetActive(false);
        return obj;
    }

    #region 抽卡池动态UI构造
    /// <summary>
    /// 创建头像及抽卡几率
    /// drawCardList：生成指定抽卡池
    /// currencyType：判断是否金券消费
    /// probs：第几个为几率，是0则不出现 
    /// </summary>
    public void CreateHeroBallNew(TELRELIN.Network.Protocols.GameClient.GameServer.DrawCardInfo[] drawCardList, byte currencyType,  int[] probs)
    {
        // The window is registered for back-key handling before it is shown, and rows from any
        // earlier call are removed so the grids hold only this pool.
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.NULL, BackKeys.BackBtnType.DRAW_CARD_MENU);
        gameObject.SetActive(true);
        ClearList();
        
            int totalSort = 0;
            foreach (TELRELIN.Network.Protocols.GameClient.GameServer.DrawCardInfo drawCardInfo in drawCardList)
            {
                m_HeroBallList.Add(HeroMenuBall.Create(
                    m_MenuBallGrid.transform,
                    new Vector3(0.0f, 0.0f, -10.0f),
                    drawCardInfo.uHeroID,
                    drawCardInfo.nSort
                    ));
            }
            m_MenuBallGrid.repositionNow = true;

            // probs[i] is the weight of rank i+1. The sum of all entries is the divisor, and zero
            // entries produce no row. With probs {0, 30, 50, 20} the total is 100 and rank 2 shows
            // 30; with {1, 2}, rank 1 shows one third of 100 rounded to one decimal, 33.3.
            foreach (var prob in probs)
            {
                totalSort += prob;
            }
            if (m_DrawCardOddsGrid!=null)
            {
                for (int i = 0; i < probs.Length; i++)
                {
                    if (probs[i] != 0)
                    {
                        double odds = System.Math.Round((double)probs[i] / (double)totalSort * 100, 1, System.MidpointRounding.AwayFromZero);

                        m_DrawCardOddsList.Add(DrawCardOdds.Create(
                        m_DrawCardOddsGrid.transform,
                        new Vector3(0.0f, 0.0f, -10.0f),
                        i + 1,
                        odds,
                        false));
                    }
                }
                m_DrawCardOddsGrid.repositionNow = true;
            
            }
            // This overload hides both buttons whatever CreateNew chose.
            m_RuleBtn.SetActive(false);
            m_ResetBtn.SetActive(false);
        
    }

    public void CreateHeroBallNew(TELRELIN.Network.Protocols.GameClient.GameServer.DrawCardInfo[] drawCardList, byte currencyType, TELRELIN.Network.Protocols.GameClient.GameServer.DB_SPDRAW_CARD_DATA spDrawCardData, TELRELIN.Network.Protocols.GameClient.GameServer.DrawCardLog[] drawCardLogs)
    {
        int totalSort = 0;
        totalTimes = 0;
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.NULL, BackKeys.BackBtnType.DRAW_CARD_MENU);
        gameObject.SetActive(true);
        ClearList();

        // Remaining copies per hero are base counts minus draws: base 5 with 2 drawn leaves 3.
        // Every hero in nDrawTimes and in drawCardList must also be in nBaseLastTimes, since the
        // dictionary indexers throw on a missing key.
        Dictionary<uint, int> lastTimes = new Dictionary<uint, int>();
        List<uint> pickUpHero=new List<uint>();
        Dictionary<uint,int> pickHeroIndex=new Dictionary<uint,int>();
        foreach (TELRELIN.Network.Protocols.GameClient.GameServer.HeroStatus heroStatus in spDrawCardData.nBaseLastTimes)
        {
            lastTimes[heroStatus.uHeroID] = heroStatus.nLastTimes;
            pickHeroIndex[heroStatus.uHeroID] = heroStatus.nIndex;
        }
        foreach (TELRELIN.Network.Protocols.GameClient.GameServer.HeroStatus heroStatus in spDrawCardData.nDrawTimes)
        {
            lastTimes[heroStatus.uHeroID] -= heroStatus.nLastTimes;
            totalTimes += heroStatus.nLastTimes;
        }

        // Heroes named in the draw logs count as pickup heroes; each ball receives the hero's
        // position in this list, or -1 when the hero is not in it.
        foreach (TELRELIN.Network.Protocols.GameClient.GameServer.DrawCardLog drawCardLog in drawCardLogs)
        {
            pickUpHero.Add(drawCardLog.xid);
        }
        // Per-rank weight totals, indexed by star rank minus one, so ranks must lie from 1 to 10.
        // Only heroes with copies left add their nSort to their rank and to totalSort, so
        // exhausted heroes drop out of the odds.
        int[] probHeroRank=new int[10];
        foreach (TELRELIN.Network.Protocols.GameClient.GameServer.DrawCardInfo drawCardInfo in drawCardList)
        {
            m_HeroBallList.Add(HeroMenuBall.CreateLastTime(
                m_MenuBallGrid.transform,
                new Vector3(0.0f, 0.0f, -10.0f),
                drawCardInfo.uHeroID,
                lastTimes[drawCardInfo.uHeroID],
                 pickHeroIndex[drawCardInfo.uHeroID],
                System.Array.IndexOf(pickUpHero.ToArray(), drawCardInfo.uHeroID)
                )) ;
            if (lastTimes[drawCardInfo.uHeroID] != 0)
            {
                GameData._HERODATA_ heroData = GameData._GAMEDATA_<uint, GameData._HERODATA_>.GetData(drawCardInfo.uHeroID);
                probHeroRank[heroData.cRank - 1] += drawCardInfo.nSort;
                totalSort += drawCardInfo.nSort;
            }
        
        }
        m_MenuBallGrid.repositionNow = true;


        // Remaining copies of every hero in the base list are summed per rank, split into pickup
        // and non-pickup heroes; these sums decide which rank rows appear and what their times
        // label shows.
        int[] haveSlaveryBeastStrar=new int[10];
        int[] havePickupSlaveryBeastStrar=new int[10];
        foreach (uint beastId in lastTimes.Keys)
        {
            GameData._HERODATA_ heroData = GameData._GAMEDATA_<uint, GameData._HERODATA_>.GetData(beastId);
            if (pickUpHero.Contains(beastId))
            {
                havePickupSlaveryBeastStrar[heroData.cRank - 1] += lastTimes[beastId];
            }
            else
            {
                haveSlaveryBeastStrar[heroData.cRank - 1] += lastTimes[beastId];
            }
        }

        if (m_DrawCardOddsGrid!=null)
        {
            for (int i = 0; i < haveSlaveryBeastStrar.Length; i++)
            {
                if (haveSlaveryBeastStrar[i] != 0 || havePickupSlaveryBeastStrar[i] != 0)
                {
                    // A rank row appears if either group still has copies, and its odds are that
                    // rank's weight over all remaining weight: rank 3 heroes with nSort 10 and 30
                    // in a remaining total of 200 give 20.
                    double odds = System.Math.Round((double)probHeroRank[i] / (double)totalSort * 100, 1, System.MidpointRounding.AwayFromZero);

                    m_DrawCardOddsList.Add(DrawCardOdds.Create(
                    m_DrawCardOddsGrid.transform,
                    new Vector3(0.0f, 0.0f, -10.0f),
                    i + 1,
                    odds, haveSlaveryBeastStrar[i], havePickupSlaveryBeastStrar[i]));
                }
            }
        }
            // The special pool always shows both buttons; the reset button stays grey until at
            // least one draw has been made.
            m_RuleBtn.SetActive(true);
            m_ResetBtn.SetActive(true);
            m_ResetBtnPic.color = totalTimes==0?Color.gray:Color.white;
        
    }
    #endregion
    public void ClearList()
    {
        // Each ball and odds row is destroyed immediately and the lists are emptied; odds rows are
        // only touched when an odds grid exists, matching how they are created.
        foreach (HeroMenuBall heroBall in m_HeroBallList)
        {
            DestroyImmediate(heroBall.gameObject);
        }
        m_HeroBallList.Clear();
        if (m_DrawCardOddsGrid != null)
        {
            foreach (DrawCardOdds _odds in m_DrawCardOddsList)
            {
                DestroyImmediate(_odds.gameObject);
            }
            m_DrawCardOddsList.Clear();
        }
    }

    public void CloseWnd()
    {
        ClearList();
        DestroyImmediate(gameObject);
    }

    #region 规则说明
    private void OnRuleShow(GameObject obj)
    {
        GuildMoneyTreeRuleObj.Create(transform, new Vector3(0, 0, -850),
        GameData._STRINGDATA_.GetString(1319),
        string.Empty,
        GameData._STRINGDATA_.GetString(1320)
        );
    }
    #endregion
    #region 重置抽将
    /// <summary>
    /// Does nothing when no draws have been made; otherwise asks for confirmation, and a yes calls
    /// the parameterless overload.
    /// </summary>
    private void ResetDrawPool(GameObject go)
    {
        if (totalTimes == 0)
            return;
        AlertYesNo.Create(MainScreen.self.transform, new Vector3(0, 0, -1300),
        GameData._STRINGDATA_.GetString(1318),
        ResetDrawPool
        );
    }

    private void ResetDrawPool()
    {
        // The reset request takes its draw type from the second draw card object of the
        // DrawCardWnd_New window, so that window and its data must exist when the reset is
        // confirmed.
        NetworkTasks.NetworkTask.PostPacket(new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_ResetDrawPool()
        {
            cType=GeneralWnd<DrawCardWnd_New>.m_Self.m_DrawCardObjs[1].m_DrawcardDataEx.drawcardSchedule.drawType
        });
    }
    #endregion
}
