/*
 * Checks the log-in data that is shown in the game after a fresh log-in against a GameServer
 * process on port 7100, which uses replies.json from the test output folder. LogIn resets
 * PlayerParams, starts the game and logs in through LoginTests.LogIn. It then waits for the server
 * to receive C2M_LoadServerSet, the last log-in request, and for the main screen and its server
 * set. The tests then open the main screen, the workshop, the hero draw and a guild's money tree.
 * Only LogIn sets m_Server, so Dispose tolerates a null server.
 */
using System;
using System.IO;
using Oblefen.Tasks;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The log-in's own data that the server sends with the map log-in, shown where the
    /// game shows it, clicked from the main screen against the server stand-in with the shipped replies.</summary>
    public class LoginDataTests : IDisposable
    {
        /// <summary>
        /// Set only inside LogIn, which is why Dispose uses ?. on it.
        /// </summary>
        Proc m_Server;

        /// <summary>Logs in as the player does, from fresh player data, and waits for the server set,
        /// the answer to the last request of the log-in.</summary>
        void LogIn(bool bTerms = false)
        {
            // Every test in this class uses the fixed port 7100. xUnit runs the tests of one class
            // one after another, so these servers do not overlap.
            m_Server = new Proc("GameServer", "7100 " + Path.Combine(AppContext.BaseDirectory, "replies.json"));
            Assert.True(m_Server.WaitFor("listening"));
            // A new PlayerParams keeps an earlier test's player data from carrying over into this
            // log-in.
            GData.PlayerParams = new FY.PlayerParams();
            Game.Start();
            LoginTests.LogIn(7100);
            // Only the Japan test passes true, because it expects the agreement page during
            // log-in.
            if (bTerms) Click("m_AgreeBtn");
            Assert.True(Game.RunUntil(() => m_Server.Output.Contains("recv C2M_LoadServerSet {}")));
            Assert.True(Game.RunUntil(() => MainScreen.self != null && MainScreen.self.m_ServerSet != null && GeneralWnd<MainWnd>.m_Self != null));
        }

        public void Dispose() { m_Server?.Dispose(); }

        /// <summary>A click on the active object of that name or path, once it has started.</summary>
        static void Click(string name)
        {
            // Waits until the object exists. Passing the name as the assertion message means that
            // a timeout names the missing object.
            Assert.True(Game.RunUntil(() => Runtime.Find(name) != null), name);
            Runtime.Frame();
            Runtime.Find(name).SendMessage("OnClick");
            Runtime.Frame();
        }

        /// <summary>
        /// Reads the name label of the list's first entry. It throws if the list has no children.
        /// </summary>
        static string Name(UIGrid list) { return list.transform.GetChild(0).GetComponent<ListItemObj>().m_Name.text; }

        [Fact]
        public void TheMainScreenShowsTheAnnouncementsAndMenuCountsAndThePurchasesAreReported()
        {
            // Console.Error is swapped for a StringWriter so that the purchase tracking lines
            // written during log-in can be checked. The finally block restores the original writer
            // even if LogIn fails.
            TextWriter error = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                LogIn();
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.Equal("2", MainScreen.self.m_AnnounceWnd.m_AnnounceNum.text);
            Assert.Equal("1", MainScreen.self.m_MenuBottoms.m_FriendCount.text);
            Assert.Equal("0", MainScreen.self.m_MenuBottoms.m_GuildCount.text);
            Assert.Single(MainScreen.self.m_ServerSet);
            Assert.Contains("AppsFlyer.trackRichEvent af_purchase af_content_id=gems_60,af_currency=JPY,af_revenue=120,af_quantity=1,playerID=10001,world=", log.ToString());
            Assert.Contains("af_content_id=gems_300,af_currency=JPY,af_revenue=480,", log.ToString());
        }

        [Fact]
        public void TheWorkshopListsTheTechOfTheLogInAndOffersItsNextLevel()
        {
            LogIn();
            Click("m_WorkShopBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<WorkShopWnd>.m_Self != null));
            // One extra frame after the window appears gives the tech and research lists time to
            // be filled before their first entries are read.
            Runtime.Frame();
            Assert.Equal("Injection study Lv1 Lv.1", Name(GeneralWnd<WorkShopWnd>.m_Self.m_TechList));
            Assert.Equal("Injection study Lv2 Lv.2", Name(GeneralWnd<WorkShopWnd>.m_Self.m_ResearchList));
        }

        [Fact]
        public void TheHeroDrawTellsTheDrawsLeftForItsGift()
        {
            LogIn();
            Click("m_ShopStreetBtn");
            Click("ShopStreetWnd/m_DrawCardBtn");
            Assert.True(Game.RunUntil(() => Runtime.Find("RESCRUIT_NEW/m_DrawCardTimes") != null));
            Assert.Equal("7 more draws for a gift", Runtime.Find("RESCRUIT_NEW/m_DrawCardTimes").GetComponent<UILabel>().text);
        }

        [Fact]
        public void InJapanTheMoneyTreeShowsTheTriesLeft()
        {
            // Sets the country to JP and clears the agreement key so that the log-in can reach the
            // agree button. The finally block sets the country back to TW for later tests.
            GameMainObject.g_Country = "JP";
            PlayerPrefs.SetString("ESTSAgreement", "");
            try
            {
                LogIn(true);
                Click("m_GuildBtn");
                Assert.True(Game.RunUntil(() => GeneralWnd<GuildListWnd>.m_Self != null));
                // The guild name is entered before the create click, so that the money tree button
                // can then be clicked in the created guild.
                GeneralWnd<GuildListWnd>.m_Self.m_GuildNameInput.text = "Moonlight";
                Click("m_CreateGuildBtn");
                Click("m_MoneyTreeBtn");
                Assert.True(Game.RunUntil(() => GeneralWnd<GuildMoneyTreeWnd>.m_Self != null));
                Runtime.Frame();
                Assert.Equal("3 tries left", GeneralWnd<GuildMoneyTreeWnd>.m_Self.m_RemainTimes.text);
            }
            finally
            {
                GameMainObject.g_Country = "TW";
            }
        }
    }
}
