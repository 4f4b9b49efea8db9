/*
 * Drives the battle, event, casino and party windows through the main screen, which the
 * constructor loads under the main panel, activates and advances by one frame before every test.
 * Outgoing client requests are captured in NetworkTask.m_C2M_BackupList. The list is cleared first
 * so that a test can assert exactly one request. The Lines and Hero helpers build minimal data and
 * read back the names or info text shown in a grid.
 */
using System.Collections.Generic;
using FY.Battle;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The battle, event, casino and arena screens, opened from the main screen.</summary>
    public class ScreensATests
    {
        public ScreensATests()
        {
            Game.Start();
            GameObject go = GData.dataLoadManager.LoadObject("MainScreen", "ResGUI/MainScreen/");
            go.transform.parent = GData.m_MainPanel.transform;
            NGUITools.SetActive(go, true);
            Runtime.Frame();
            // The list is cleared after the frame, so any request sent while the main screen
            // starts up is not counted by the Assert.Single calls below.
            NetworkTask.m_C2M_BackupList.Clear();
        }

        /// <summary>
        /// Reads each child of the grid in order as a ListItemObj and returns its name label, or
        /// its info label when info is true. A child that lacks the component makes GetComponent
        /// return null, and the read then throws.
        /// </summary>
        static string[] Lines(UIGrid list, bool info = false)
        {
            List<string> lines = new List<string>();
            foreach (Transform child in list.transform)
            {
                ListItemObj item = child.GetComponent<ListItemObj>();
                lines.Add(info ? item.m_Info.text : item.m_Name.text);
            }
            return lines.ToArray();
        }

        static CHero Hero(uint uXID, int nLevel)
        {
            // The same number is used as both the unique id and the template id; the remaining
            // constructor arguments are left as null and zero.
            return new CHero(new DB_HERO_DATA { lUniqID = uXID, uXID = uXID, nLevel = nLevel }, null, 0, 0);
        }

        [Fact]
        public void BattleShowsBothSidesThenTheReportAndClosesToTheMap()
        {
            // One level-12 ally and one level-9 enemy are used; template 1001 is expected to show
            // as Swordsman and 1002 as Archer.
            MainScreen.self.BeforeOpenTrainingBattleWnd(new[] { Hero(1001, 12) }, new[] { Hero(1002, 9) }, 5);
            Runtime.Frame();
            BattleWnd battle = MainScreen.self.m_BattleWnd;
            Assert.Equal(new[] { "Swordsman" }, Lines(battle.m_AllyList));
            Assert.Equal(new[] { "Lv.12" }, Lines(battle.m_AllyList, true));
            Assert.Equal(new[] { "Archer" }, Lines(battle.m_EnemyList));
            // Opening the battle hides the top menu, and the report stays hidden until
            // BattleFinish is called.
            Assert.False(MainScreen.self.m_TopMenu.activeSelf);
            Assert.False(battle.m_BattleReportWnd.gameObject.activeSelf);

            // The reward has a single entry with a count of 2, and the expected list has one row
            // for that entry, named by its item.
            battle.BattleFinish(new M2C_VerifyBattle { bWin = true, bFirstWin = true, nAddMoney = 50, AddRewardItems = new[] { new DB_ITEM_DATA { uXID = 101, uNum = 2 } } });
            Assert.True(battle.m_BattleReportWnd.m_WinObj.activeSelf);
            Assert.False(battle.m_BattleReportWnd.m_LoseObj.activeSelf);
            Assert.Equal("50", battle.m_BattleReportWnd.m_Money.text);
            Assert.Equal(new[] { "AP potion S" }, Lines(battle.m_BattleReportWnd.m_ItemList));
            Assert.True(battle.m_FirstWin);

            // A frame runs before the OK click and another after it; the closing and the map
            // window are only checked after the second frame.
            Runtime.Frame();
            battle.m_BattleReportWnd.m_OKBtn.SendMessage("OnClick");
            Runtime.Frame();
            Assert.True(MainScreen.self.m_BattleWnd == null);
            Assert.True(MainScreen.self.m_TopMenu.activeSelf);
            Assert.NotNull(GeneralWnd<MapWnd2>.m_Self);
        }

        [Fact]
        public void EventWindowShowsItsRankingAndAsksForIt()
        {
            // The end time is two days past the server clock. A little time passes before the
            // label is built, so the TimeSpan text reads 1.23:59 followed by seconds. Of the
            // trailing numbers, 3 and 100 appear as my rank and the reward.
            MainScreen.self.OpenHitWallWnd(0, new RANKING_DATA(), "Come on", GData.PlayerParams.GetServerTimeTicks() + System.TimeSpan.TicksPerDay * 2, 3, 7, 100);
            Runtime.Frame();
            HitWallWnd wnd = GeneralWnd<HitWallWnd>.m_Self;
            Assert.Equal("Come on", wnd.m_ChampionTalk.text);
            Assert.Equal("3", wnd.m_MyRank.text);
            Assert.StartsWith("1.23:59", wnd.m_TimeLeft.text);
            Assert.Equal("100", wnd.m_Reward.text);

            wnd.m_RankBtn.SendMessage("OnClick");
            // The rank button posts exactly one C2M_GetRanking, whose eType is expected to be 8.
            Assert.Equal(8, Assert.IsType<C2M_GetRanking>(Assert.Single(NetworkTask.m_C2M_BackupList)).eType);
            // Two entries are numbered 1 and 2 in list order, and the last argument replaces the
            // rank of 3 shown earlier.
            wnd.SetRankingDatas(new List<RANKING_DATA> { new RANKING_DATA(), new RANKING_DATA() }, "Top", 1);
            Assert.Equal(new[] { "1", "2" }, Lines(wnd.m_RankList));
            Assert.Equal("1", wnd.m_MyRank.text);
            wnd.ReSetClearRankRewardWnd(101);
            Assert.Equal("AP potion S", wnd.m_RankReward.text);
        }

        [Fact]
        public void CasinoOpensItsCoinShopAndPartyGoesToBattle()
        {
            GData.PlayerParams.m_SelfData.nCasinoCoin = 30;
            MainScreen.self.OpenCasinoWnd(new M2C_GetCasinoGamblerData());
            CasinoWnd casino = GeneralWnd<CasinoWnd>.m_Self;
            Assert.Equal("30", casino.m_CasinoCoin.text);
            Assert.False(casino.m_EntryObj.activeSelf);
            // The entry object only shows after the selected stage has a gambler and
            // UpdateBetState has refreshed the window.
            casino.m_GamblerDatas[casino.m_nSelectStage] = new DB_GAMBLER_DATA();
            casino.UpdateBetState();
            Assert.True(casino.m_EntryObj.activeSelf);

            // Opening the coin shop hides the casino, and PlayBack on the back keys shows it
            // again.
            casino.OpenCoinShop(new DB_SHOP_ITEM_DATA[0]);
            Assert.NotNull(GeneralWnd<CasinoShopWnd>.m_Self);
            Assert.False(casino.gameObject.activeSelf);
            MainScreen.self.m_BackKeys.PlayBack();
            Assert.True(casino.gameObject.activeSelf);

            PartyWnd party = GeneralWnd<PartyWnd>.Create("PartyWnd", "ResGUI/PartyWnd/");
            Runtime.Frame();
            // Going to battle posts one C2M_CreateBattle and hides both the go-battle label and
            // the back button.
            party.m_GoBattleBtn.SendMessage("OnClick");
            Assert.IsType<C2M_CreateBattle>(Assert.Single(NetworkTask.m_C2M_BackupList));
            Assert.False(party.m_GoBattleLabel.gameObject.activeSelf);
            Assert.False(MainScreen.self.m_BackKeys.m_BackBtn.activeSelf);
        }
    }
}
