/*
 * Plays through the shop street as a player would. Each test creates a new PlayerParams, starts
 * the game, launches the GameServer process on port 7100 with the replies file, logs in and waits
 * for the main window. Click waits for an object path, lets two frames run and sends OnClick,
 * while Text waits for a path and reads its label. Sent waits until the server process prints that
 * it received a request. Tests assert labels, player data and which requests did or did not reach
 * the server, and Dispose stops the process.
 */
using System;
using System.IO;
using Oblefen.Tasks;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>Card draw, the shops, billing, the daily gifts and AP, clicked from the main screen
    /// against the server stand-in with the shipped replies.</summary>
    public class ShopAndDrawTests : IDisposable
    {
        /// <summary>
        /// There is one server process per test instance; it is started in the constructor and
        /// stopped in Dispose.
        /// </summary>
        readonly Proc m_Server;

        public ShopAndDrawTests()
        {
            // A new PlayerParams keeps items and points from an earlier test from carrying over.
            GData.PlayerParams = new FY.PlayerParams();
            Game.Start();
            m_Server = new Proc("GameServer", "7100 " + Path.Combine(AppContext.BaseDirectory, "replies.json"));
            // The client must not try to log in before the process prints listening; a false
            // result fails the constructor and therefore the test.
            Assert.True(m_Server.WaitFor("listening"));
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            Click("m_LoginBtn");
            // Login counts as finished once the main window's shop street button exists.
            Assert.True(Game.RunUntil(() => Runtime.Find("MainWnd/m_ShopStreetBtn") != null));
        }

        public void Dispose() { m_Server.Dispose(); }

        /// <summary>A click as the player makes it, once the object is shown and its window started.</summary>
        static void Click(string path)
        {
            // The path is passed as the failure message, so a missing object names itself.
            Assert.True(Game.RunUntil(() => Runtime.Find(path) != null), path);
            Runtime.Frame();
            Runtime.Frame();
            // The object is looked up again after the frames because the reference found while
            // waiting is not kept.
            Runtime.Find(path).SendMessage("OnClick");
        }

        internal static string Text(string path)
        {
            Assert.True(Game.RunUntil(() => Runtime.Find(path) != null), path);
            return Runtime.Find(path).GetComponent<UILabel>().text;
        }

        /// <summary>
        /// The expected text is the request name followed by its fields as the server prints them,
        /// and that same text serves as the failure message.
        /// </summary>
        void Sent(string request) { Assert.True(m_Server.WaitFor("recv " + request), request); }

        void OpenDraws()
        {
            Click("m_ShopStreetBtn");
            Click("ShopStreetWnd/m_DrawCardBtn");
            // Opening the draw window asks the server for the draw schedule.
            Sent("C2M_GetDrawcardSchedule {}");
        }

        [Fact]
        public void DrawOneAndDrawTenShowTheHeroesDrawn()
        {
            OpenDraws();
            Click("RESCRUIT_NEW/m_DrawCardBtn");
            Assert.Equal("Spend 5 Gems to recruit a hero?", Text("AlertYesNo/m_Message"));
            Click("AlertYesNo/m_YesBtn");
            Sent("C2M_DrawCardNew {cType=1, bTenDraw=False}");
            Assert.True(Game.RunUntil(() => DrawCardAnim.self != null && DrawCardAnim.self.m_HeroName.text == "Archer Lv.1"));
            // The single draw costs 5 gems, so the point label drops from the 50 that the billing
            // tests show to 45.
            Assert.Equal("45", Text("m_PointLabel"));

            // Counting the heroes before the ten-draw lets the check wait for exactly ten new
            // ones.
            int heroes = GData.PlayerParams.m_HeroDatas.Count;
            Click("RESCRUIT_NEW/m_DrawCardTenBtn");
            Click("AlertYesNo/m_YesBtn");
            Sent("C2M_DrawCardNew {cType=1, bTenDraw=True}");
            Assert.True(Game.RunUntil(() => GData.PlayerParams.m_HeroDatas.Count == heroes + 10));
        }

        [Fact]
        public void DrawsSharingABannerPictureOpenTheirWindow()
        {
            int port = Game.FreePort();
            // This server runs on its own free port, and its replies give a banner picture id of 7
            // where the shipped ones have -1. The server started by the constructor is left
            // running.
            using (Game.ShippedServer(port, "\"bannerPicId\": -1", "\"bannerPicId\": 7"))
            {
                // A second Game.Start and login point the client at the new port.
                Game.Start();
                LoginTests.LogIn(port);
                Click("m_ShopStreetBtn");
                Click("ShopStreetWnd/m_DrawCardBtn");
                Assert.True(Game.RunUntil(() => GeneralWnd<DrawCardWnd_New>.m_Self != null));
            }
        }

        [Fact]
        public void ItemDrawShowsTheItemAndThePoolOdds()
        {
            OpenDraws();
            // The next button moves to the item draw page.
            Click("m_NextBtn");
            Click("RESIENT_NEW/m_DrawCardBtn");
            Click("AlertYesNo/m_YesBtn");
            Sent("C2M_DrawItem {cType=2, bTenDraw=False}");
            Assert.True(Game.RunUntil(() => Runtime.Find("DrawItemAnim/m_ItemName") != null));
            Assert.Equal("Bronze sword", Text("DrawItemAnim/m_ItemName"));

            Click("RESIENT_NEW/m_ShowHeroMenuBtn");
            // The odds are listed one pool entry per line.
            Assert.Equal("1: 80%\n2: 20%", Text("m_DrawItemMenuWnd/m_Odds"));
        }

        [Fact]
        public void DrawWithoutPointsBringsTheChargePromptAndThePoolResets()
        {
            OpenDraws();
            Click("m_PresBtn");
            Click("SPECIAL_RECRUIT/m_DrawCardBtn");
            // The player lacks the gems for the special recruit, so Yes opens the store instead of
            // drawing.
            Assert.Equal("Not enough gems.\nBuy more gems?", Text("AlertYesNo/m_Message"));
            Click("AlertYesNo/m_YesBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<BuyPointWnd>.m_Self != null));
            // Output holds what the server has printed so far, and no draw request may be among
            // it.
            Assert.DoesNotContain("C2M_DrawCardNew", m_Server.Output);

            Click("SPECIAL_RECRUIT/m_ShowHeroMenuBtn");
            DrawCardOdds[] odds = GeneralWnd<DrawCardWnd_New>.m_Self.m_DrawHeroMenuWnd.m_DrawCardOddsList.ToArray();
            // The odds are read in list order from the hero menu's odds list.
            Assert.Equal(new[] { "90%", "10%" }, Array.ConvertAll(odds, o => o.m_Odds.text));
            Click("m_DrawHeroMenuWnd/m_ResetBtn");
            Click("AlertYesNo/m_YesBtn");
            Sent("C2M_ResetDrawPool {cType=3}");
        }

        [Fact]
        public void ShopRowShowsWhatIsLeftAndBuysAQuantity()
        {
            Click("m_ShopStreetBtn");
            Click("ShopStreetWnd/m_BuyShopBtn");
            Sent("C2M_GetShopProduct {ProductType=1}");
            // The shop row shows its remaining limit, a single plus click raises the count to 2,
            // and buying posts currency 1, product 201, count 2.
            Assert.Equal("10 left", Text("ShopObj/m_BuyLimit"));
            Click("ShopObj/m_BuyBtn");
            Click("SelectNumWnd/m_PlusBtn");
            Click("SelectNumWnd/m_BuyBtn");
            Sent("C2M_BuyShopItem {cCurrency=1, uShopID=201, uCount=2}");
        }

        [Fact]
        public void EachShopOfTheStreetListsItsTwoProducts()
        {
            Click("m_ShopStreetBtn");
            // The two arrays are paired by index, each street button with the window it opens.
            // Each window's grid must reach two rows before the back button returns to the street.
            string[] shops = { "BuyShop", "CharmShop", "PVPShop", "PVEShop", "RandomShop", "CasinoShop", "EventShop" };
            string[] wnds = { "BuyShopWnd", "CharmShopWnd", "PvPShopWnd", "PvEShopWnd", "RandomShopWnd", "CasinoShopWnd", "EventShopWnd" };
            for (int i = 0; i < shops.Length; i++)
            {
                Click("ShopStreetWnd/m_" + shops[i] + "Btn");
                Assert.True(Game.RunUntil(() => Runtime.Find(wnds[i] + "/m_Grid") != null && Runtime.Find(wnds[i] + "/m_Grid").transform.childCount == 2), wnds[i]);
                Click("m_BackBtn");
            }
        }

        [Fact]
        public void CharmBuyWithoutCharmsIsRefusedAndSendsNothing()
        {
            Click("m_ShopStreetBtn");
            Click("ShopStreetWnd/m_CharmShopBtn");
            Click("ShopObj/m_BuyBtn");
            Click("AlertYesNo/m_YesBtn");
            // The refusal appears in an alert, and only the product list request reaches the
            // server.
            Assert.Equal("Not enough charms.", Text("AlertWnd/m_Message"));
            Sent("C2M_GetShopProduct {ProductType=2}");
            Assert.DoesNotContain("C2M_BuyShopItem", m_Server.Output);
        }

        [Fact]
        public void PvPAndPvEShopRowsAreBoughtAsArticles()
        {
            Click("m_ShopStreetBtn");
            Click("ShopStreetWnd/m_PVPShopBtn");
            Click("ShopObj/m_BuyBtn");
            Click("AlertYesNo/m_YesBtn");
            // A PvP row posts a PvP article purchase rather than a shop item buy. The test then
            // waits for the shop street to show again before opening the PvE shop.
            Sent("C2M_BuyPvPArticle {iArticleID=401, iCount=1");
            Assert.True(Game.RunUntil(() => GeneralWnd<ShopStreetWnd>.m_Self.gameObject.activeSelf));

            Click("ShopStreetWnd/m_PVEShopBtn");
            Click("ShopObj/m_BuyBtn");
            Click("AlertYesNo/m_YesBtn");
            Sent("C2M_BuyPvEArticle {iArticleID=601, iCount=1}");
            Assert.DoesNotContain("C2M_BuyShopItem", m_Server.Output);
        }

        [Fact]
        public void BuyingPointsRecordsThePurchaseTheStoreLeavesUnpaid()
        {
            Click("m_ShopStreetBtn");
            Click("ShopStreetWnd/m_BuyPointBtn");
            Click("m_BuyBtnList/ListItemObj");
            // The last recorded purchase is the first package, and its token keys an unpaid entry
            // in m_UnCashData.
            BuyPointWnd.InAppBilling iab = BuyPointWnd.m_Iabs[BuyPointWnd.m_Iabs.Count - 1];
            Assert.Equal("gems_60", iab.pProduct);
            Assert.Equal("gems_60", GData.PlayerParams.m_UnCashData[iab.pToken].pProduct);
            // The points stay at 50, and outside JP no billing check is sent.
            Assert.Equal("50", Text("m_PointLabel"));
            Assert.DoesNotContain("C2M_JPBillingCheckConnect", m_Server.Output);
        }

        [Fact]
        public void InJapanAPackageIsBoughtWhenTheServerAnswersItsCheck()
        {
            // The country is restored to TW in the finally block, so later tests see TW even when
            // this one fails.
            GameMainObject.g_Country = "JP";
            try
            {
                Click("m_ShopStreetBtn");
                Click("ShopStreetWnd/m_BuyPointBtn");
                int nIabs = BuyPointWnd.m_Iabs.Count;
                // The second list item is expected to be gems_300. Its purchase is only recorded
                // after the server answers the check, so the new m_Iabs count is awaited.
                Click("m_BuyBtnList/ListItemObj#2");
                Sent("C2M_JPBillingCheckConnect {}");
                Assert.True(Game.RunUntil(() => BuyPointWnd.m_Iabs.Count == nIabs + 1));
                Assert.Equal("gems_300", BuyPointWnd.m_Iabs[nIabs].pProduct);
                Assert.Equal("50", Text("m_PointLabel"));
            }
            finally
            {
                GameMainObject.g_Country = "TW";
            }
        }

        [Fact]
        public void DailySignInForOneDaySpendsATicketAndGivesTheDaysGift()
        {
            Click("m_DailyGiftBtn");
            Sent("C2M_GetShopProduct {ProductType=7}");
            // The multi-sign title counts the days still open to signing, 18, and it drops to 17
            // after one sign-in.
            Assert.Equal("Sign in 18 days", Text("DailyGiftWnd/m_SignMultiBtnTitle"));
            Click("DailyGiftWnd/m_SignOneBtn");
            Sent("C2M_GetPreviousDailyGift {uDailyGiftSPID=12, iTimes=1}");
            Assert.True(Game.RunUntil(() => Text("DailyGiftWnd/m_SignMultiBtnTitle") == "Sign in 17 days"));
            // After one sign-in, item 253 is expected at 30 and item 101 at 4.
            Assert.Equal(30u, GData.PlayerParams.GetItemNum(253));
            Assert.Equal(4u, GData.PlayerParams.GetItemNum(101));
            Game.KeptLevelAndBag(80001, 80010);
        }

        [Fact]
        public void DailySignInWithTooFewTicketsBuysThem()
        {
            // Ten of item 80010 are too few for the multi-sign, so the prompt offers to buy 5
            // tickets, and Yes posts a buy of shop product 9013, count 5.
            GData.PlayerParams.m_ItemDatas[80010].uNum = 10;
            Click("m_DailyGiftBtn");
            Click("DailyGiftWnd/m_SignMultiBtn");
            Assert.Equal("You need Sign-in ticket. Buy 5 for 100 gems?", Text("AlertYesNo/m_Message"));
            Click("AlertYesNo/m_YesBtn");
            Sent("C2M_BuyShopItem {cCurrency=1, uShopID=9013, uCount=5}");
        }

        [Fact]
        public void EachMonthHasADailyGiftForEachOfItsDays()
        {
            for (uint uMonth = 1; uMonth <= 12; uMonth++)
                Assert.True(TELRELIN.GameData._SPECIALITEMDATA_.GetData(uMonth).nItem.Length >= DateTime.DaysInMonth(2028, (int)uMonth), "month " + uMonth);
        }

        [Fact]
        public void DailySignInForSeveralDaysSpendsATicketEach()
        {
            Click("m_DailyGiftBtn");
            Click("DailyGiftWnd/m_SignMultiBtn");
            // Signing all 18 open days posts iTimes 18, after which item 253 drops to 16 and item
            // 101 reaches 11.
            Sent("C2M_GetPreviousDailyGift {uDailyGiftSPID=12, iTimes=18}");
            Assert.True(Game.RunUntil(() => GData.PlayerParams.GetItemNum(253) == 16));
            Assert.Equal(11u, GData.PlayerParams.GetItemNum(101));
            Game.KeptLevelAndBag(80001, 80010, 80011);
        }

        [Fact]
        public void SpecialDailyGiftShowsTheFestivalCalendar()
        {
            Click("MainWnd/m_SpDailyGiftBtn");
            Assert.Equal("A gift for you each day of the festival!", Text("SpecialDailyGiftWnd/m_CharaTalkLabel"));
            // Row 004 shows 5 Day, so the rows are named from 000 upward.
            Assert.Equal("5 Day", Text("SpecialDailyGiftWnd/m_ItemList/004/m_GetGiftDays"));
            Assert.True(Game.RunUntil(() => Runtime.Find("m_ItemList/001/m_LastDay/5107") != null));
        }

        [Fact]
        public void ApRecoversWithOnePotion()
        {
            Click("m_APLabel");
            Sent("C2M_GetShopProduct {ProductType=7}");
            // Button index 2 is AP potion L. One potion posts currency 7, product 103, count 1,
            // and the AP label then reaches 60/60.
            Click("RecoverApWnd/m_BuyBtns2");
            Assert.Equal("Use AP potion L?", Text("AlertYesNo/m_Message"));
            Click("AlertYesNo/m_YesBtn");
            Sent("C2M_BuyShopItem {cCurrency=7, uShopID=103, uCount=1}");
            Assert.True(Game.RunUntil(() => Text("m_APLabel") == "60/60"));
        }

        [Fact]
        public void ApRecoversWithAChosenCountOfPotions()
        {
            Click("m_APLabel");
            Click("RecoverApWnd/m_BuyBtns0");
            Assert.True(Game.RunUntil(() => Text("UseAPNumWnd/m_SellNumLabel") == "1"));
            // Button 0 is AP potion S. The picker starts at 1 potion, recovering 50. A second
            // potion shows 60, the maximum in the AP label, rather than 100.
            Assert.Equal("50", Text("UseAPNumWnd/m_RecoveredAP"));
            Click("UseAPNumWnd/m_PlusBtn");
            Assert.Equal("2", Text("UseAPNumWnd/m_SellNumLabel"));
            Assert.Equal("60", Text("UseAPNumWnd/m_RecoveredAP"));
            Click("UseAPNumWnd/m_UseBtn");
            Assert.Equal("Use AP potion S x2?", Text("AlertYesNo/m_Message"));
            Click("AlertYesNo/m_YesBtn");
            Sent("C2M_BuyShopItem {cCurrency=7, uShopID=101, uCount=2}");
        }
    }
}
