/*
 * Checks screen transitions and guards in the main menu's windows against a server started on a
 * free port for each test. LogIn resets player data, can change one piece of reply text, and waits
 * for the main window and item 80025 before returning. Tests navigate by object paths or by button
 * objects taken from window fields, confirm requests from the server log, and use Note to wait for
 * a string-table alert and close it with OK.
 */
using System;
using Oblefen.Tasks;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The main menu's windows left by the back button, quantity buys, and the parts and buttons
    /// of the event windows, clicked from the main screen against the server stand-in with the shipped replies.</summary>
    public class ScreenSlipsTests : IDisposable
    {
        /// <summary>
        /// Assigned in LogIn; every test calls LogIn first, so Dispose has a server to stop.
        /// </summary>
        Proc m_Server;

        /// <summary>Logs in from fresh player data against the shipped replies on a free port, the text from in them turned to to.</summary>
        void LogIn(string from = null, string to = null)
        {
            int port = Game.FreePort();
            m_Server = Game.ShippedServer(port, from, to);
            GData.PlayerParams = new FY.PlayerParams();
            Game.Start();
            LoginTests.LogIn(port);
            // Waits for both the main window and item 80025 in the player's items, so the login
            // data is in place before the test clicks.
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_ItemDatas.ContainsKey(80025)));
        }

        public void Dispose() { m_Server.Dispose(); }

        /// <summary>A click as the player makes it, once the object is shown and its window started.</summary>
        static void Click(string path)
        {
            Assert.True(Game.RunUntil(() => Runtime.Find(path) != null), path);
            // Looks the object up again after waiting, then clicks it through the overload that
            // takes a GameObject.
            Click(Runtime.Find(path));
        }

        /// <summary>
        /// Clicks a known button object between two frames, the first letting its window start up
        /// and the second applying the click.
        /// </summary>
        static void Click(GameObject button)
        {
            Runtime.Frame();
            button.SendMessage("OnClick");
            Runtime.Frame();
        }

        /// <summary>
        /// Substring match on the server's "recv" log line for the request.
        /// </summary>
        void Sent(string request) { Assert.True(Game.RunUntil(() => m_Server.Output.Contains("recv " + request)), request); }

        /// <summary>The note of that string shows; OK closes it.</summary>
        static void Note(uint uStringID)
        {
            // Waits until the alert exists and shows the string with that id, then clicks its OK
            // button so later clicks are not blocked.
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null && AlertWnd.m_Self.m_Message.text == _STRINGDATA_.GetString(uStringID)), uStringID.ToString());
            Click(AlertWnd.m_Self.m_OKBtn);
        }

        [Fact]
        public void TheTitleFavourQuestWorkshopAndPeachTreeGoBackToTheMainMenu()
        {
            LogIn();
            // Each name gives both the main menu button "MainWnd/m_<name>Btn" and the window
            // "<name>Wnd" that the back button must close.
            foreach (string name in new[] { "MadelCollection", "PrincessQuest", "WorkShop", "PeachTree" })
            {
                Click("MainWnd/m_" + name + "Btn");
                Assert.NotNull(Runtime.Find(name + "Wnd"));
                Click(MainScreen.self.m_BackKeys.m_BackBtn);
                Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && Runtime.Find(name + "Wnd") == null), name);
            }
        }

        [Fact]
        public void QuantityBuysBeyondTheCurrencyHeldAreRefusedAndSendNothing()
        {
            LogIn();
            // Charms are set to 30 directly so that the raised quantity's price of 40 is more than
            // the player holds.
            GData.PlayerParams.m_SelfData.nCharms = 30;
            Click("m_ShopStreetBtn");
            Click("ShopStreetWnd/m_CharmShopBtn");
            Assert.True(Game.RunUntil(() => Runtime.Find("CharmShopWnd/m_Grid") != null && Runtime.Find("CharmShopWnd/m_Grid").transform.childCount == 2));
            Runtime.Frame();
            // Waiting for exactly two children guarantees the grid is filled before its second
            // item's buy button is used.
            Click(Runtime.Find("CharmShopWnd/m_Grid").transform.GetChild(1).GetComponent<ShopObj>().m_BuyBtn);
            Click("SelectNumWnd/m_PlusBtn");
            Assert.Equal("40", GeneralWnd<SelectNumWnd>.m_Self.m_Price.text);
            Click("SelectNumWnd/m_BuyBtn");
            Note(3601);
            Click("SelectNumWnd/m_CloseBtn");

            Click("m_BackBtn");
            Click("ShopStreetWnd/m_EventShopBtn");
            Sent("C2M_GetShopProduct {ProductType=10}");
            Click("EventShopWnd/m_Grid/ShopObj/m_BuyBtn");
            Click("SelectNumWnd/m_BuyBtn");
            Note(3828);
            Click("SelectNumWnd/m_CloseBtn");
            Click("m_BackBtn");
            Click("ShopStreetWnd/m_CasinoShopBtn");
            Sent("C2M_GetShopProduct {ProductType=9}");
            // No buy request may reach the server from either refused quantity buy.
            Assert.DoesNotContain("C2M_BuyShopItem", m_Server.Output);
        }

        [Fact]
        public void BossFightAndChallengePartsShowOnlyOnceAnswered()
        {
            // Changing cResult from 0 to 1 in the challenge mission reply gives the result that
            // must leave the mission part hidden.
            LogIn(@"{""class"": ""M2C_GetChallengeMissionData"", ""cResult"": 0}", @"{""class"": ""M2C_GetChallengeMissionData"", ""cResult"": 1}");
            Click("m_BossFightBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<BossFightWnd>.m_Self != null));
            BossFightWnd boss = GeneralWnd<BossFightWnd>.m_Self;
            Runtime.Frame();
            // Neither part is active before its button is clicked.
            Assert.False(boss.m_ChallengeObj.activeSelf || boss.m_ReportObj.activeSelf);
            Click(boss.m_ChallengeBtn);
            Assert.True(Game.RunUntil(() => boss.m_ChallengeObj.activeSelf));
            Assert.False(boss.m_ReportObj.activeSelf);
            Click(boss.m_ReportBtn);
            Assert.True(Game.RunUntil(() => boss.m_ReportObj.activeSelf));

            Click(MainScreen.self.m_MenuBottoms.m_MainBtn);
            Click("m_MapBtn");
            Click("MapWnd2/m_ChallengeBtn");
            Sent("C2M_GetChallengeMissionData {uMapID=2}");
            // The server sending its reply is waited for, then one more frame lets the client
            // apply it before the mission part is checked.
            Assert.True(Game.RunUntil(() => m_Server.Output.Contains("send M2C_GetChallengeMissionData")));
            Runtime.Frame();
            Assert.False(GeneralWnd<ChallengeWnd>.m_Self.m_MissionObj.activeSelf);
        }

        [Fact]
        public void ImmediateAndActivityMapShowOnlyTheButtonsTheyAnswer()
        {
            LogIn();
            Click("m_ImmediateBtn");
            Assert.True(Game.RunUntil(() => Runtime.Find("ImmediateWnd/m_AccItemBtn") != null));
            // The immediate window is expected to have the item button and neither the AP nor the
            // battle button.
            Assert.Null(Runtime.Find("ImmediateWnd/m_APBtn"));
            Assert.Null(Runtime.Find("ImmediateWnd/m_BattleBtn"));

            Click(MainScreen.self.m_MenuBottoms.m_MainBtn);
            Click("m_ActivityMapBtn");
            Assert.True(Game.RunUntil(() => Runtime.Find("ActivityMapWnd/m_RankBtn") != null));
            // The activity map is expected to show its rank button and none of these four.
            foreach (string button in new[] { "m_APBtn", "m_AccItemBtn", "m_RankRewardBtn", "m_BattleBtn" })
                Assert.Null(Runtime.Find("ActivityMapWnd/" + button));
        }
    }
}
