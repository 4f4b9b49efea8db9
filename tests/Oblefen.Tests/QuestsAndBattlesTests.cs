/*
 * Drives the game client through its UI against a separate GameServer process on port 7100 that
 * answers from replies.json. The constructor starts the server, waits for it to listen, starts the
 * game, logs in as player-1 and waits until the main window and quest data are present; xUnit
 * builds a new instance for each test, so every test gets this full setup and Dispose stops the
 * server. Tests click objects by name or path, confirm that the server logged the expected request
 * text, then wait for labels to show the expected text. The reply texts, counts and string-table
 * ids the tests expect come from the replies file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Oblefen.Tasks;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>Quests, story talk, adventures, battles, challenge stages and the addendum boss, clicked
    /// from the main screen against the server stand-in with the shipped replies.</summary>
    public class QuestsAndBattlesTests : IDisposable
    {
        /// <summary>
        /// Server process whose Output text is searched for the "recv ..." lines it logs for each
        /// request.
        /// </summary>
        readonly Proc m_Server;

        public QuestsAndBattlesTests()
        {
            // The arguments are the port and the replies file beside the test binaries, joined by
            // a single space.
            m_Server = new Proc("GameServer", "7100 " + Path.Combine(AppContext.BaseDirectory, "replies.json"));
            // The game is only started after the server reports "listening", so the client's first
            // connection finds a server that is ready.
            Assert.True(m_Server.WaitFor("listening"));
            Game.Start();
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            Click("m_LoginBtn");
            // Waiting for at least one quest, not just the main window, ensures that the login
            // data has been applied before any test clicks.
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_QuestDatas.Length > 0));
        }

        public void Dispose()
        {
            m_Server.Dispose();
        }

        /// <summary>
        /// The frame before the click lets a newly opened window run its startup, and the frame
        /// after applies the click's immediate effects. A missing object fails at once with the
        /// path as the message; there is no waiting.
        /// </summary>
        static void Click(string path)
        {
            Runtime.Frame();
            GameObject go = Runtime.Find(path);
            Assert.True(go != null, path);
            go.SendMessage("OnClick");
            Runtime.Frame();
        }

        /// <summary>
        /// Internal so RequestedHandlersTests can use it through using static. It returns null for
        /// a missing object, so comparisons with expected text simply fail. The object is expected
        /// to carry a UILabel.
        /// </summary>
        internal static string Text(string path)
        {
            GameObject go = Runtime.Find(path);
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        /// <summary>The server got the request, the game running on.</summary>
        void Recv(string request)
        {
            // This is a substring match on "recv " plus the request, so the text must follow the
            // server's log format exactly, for example "C2M_FinishQuest {uQuestID=1}", or be a
            // prefix of it.
            Assert.True(Game.RunUntil(() => m_Server.Output.Contains("recv " + request)), request);
        }

        /// <summary>The server got the request, and the screen then shows the text at path.</summary>
        void Shows(string request, string path, string text)
        {
            Recv(request);
            // The failure message includes the label's current text so a mismatch shows what was
            // displayed.
            Assert.True(Game.RunUntil(() => Text(path) == text), path + " = " + Text(path));
        }

        /// <summary>
        /// Opens the quest menu from the main screen, then the quest list inside it; most quest
        /// tests start here.
        /// </summary>
        static void OpenQuestWnd()
        {
            Click("m_QuestBtn");
            Click("QuestWndList/m_QuestBtn");
        }

        [Fact]
        public void FinishedQuestPlaysItsTwoTalkLinesAndIsSkippedWithItsConfirm()
        {
            OpenQuestWnd();
            Click("m_QuestList/1");
            Click("QuestWnd/m_FinishBtn");
            Shows("C2M_FinishQuest {uQuestID=1}", "TalkWnd/m_DialogText", "The first march is done.");
            Assert.Equal("Swordsman", Text("TalkWnd/m_Name1"));
            // Touching the talk window advances it to the second line.
            Click("TalkWnd/m_TouchBC");
            Assert.True(Game.RunUntil(() => Text("TalkWnd/m_DialogText") == "Then on to the second."));
            // Skip asks for confirmation before closing the talk; the expected message is a
            // string-table entry, not literal text.
            Click("TalkWnd/m_SkipBtn");
            Assert.Equal(_STRINGDATA_.GetString(2307), Text("AlertYesNo/m_Message"));
            Click("AlertYesNo/m_YesBtn");
            // Only after Yes do the reward alert appear, the talk window close and quest 1 leave
            // the list.
            Assert.Equal("Reward: AP potion S x1", Text("AlertWnd/m_Message"));
            Assert.Null(Runtime.Find("TalkWnd"));
            Assert.Null(Runtime.Find("m_QuestList/1"));
        }

        [Fact]
        public void QuestRefusalShowsItsNote()
        {
            OpenQuestWnd();
            Click("m_QuestList/3");
            Click("QuestWnd/m_FinishBtn");
            // Quest 3's finish is refused by the server, so a note from the string table shows
            // instead of a talk.
            Shows("C2M_FinishQuest {uQuestID=3}", "AlertWnd/m_Message", _STRINGDATA_.GetString(4312));
        }

        [Fact]
        public void AchievementIsClaimed()
        {
            OpenQuestWnd();
            Click("m_AchievementList/ListItemObj");
            Shows("C2M_FinishAchievement {XID=1}", "AlertWnd/m_Message", "Reward: Gold x1000 AP potion S");
            // Both values come from the server's reply after the claim.
            Assert.Equal("0", Text("m_AchievementPoint"));
            Assert.Equal("6000", Text("m_MoneyLabel"));
        }

        [Fact]
        public void EventBookEntryIsFinished()
        {
            Click("m_EventBookList/ListItemObj");
            Shows("C2M_FinishEventBook {uXID=1}", "AlertWnd/m_Message", "Event book reward: AP potion S");
            Assert.Null(Runtime.Find("m_EventBookList/ListItemObj"));
        }

        [Fact]
        public void SweepShowsItsResultWindow()
        {
            OpenQuestWnd();
            Click("m_QuestList/1");
            Click("m_RaidsBtn");
            Shows("C2M_Raids {uMapID=1}", "RaidsResultWnd/m_ItemList/ListItemObj/m_Name", "Smith stone");
            Assert.Equal("Monk", Text("RaidsResultWnd/m_HeroList/ListItemObj/m_Name"));
            // After the sweep result, the client also sends a quest update with update_type=0.
            Recv("C2M_UpdateQuest {update_type=0}");
        }

        [Fact]
        public void ActivityWindowListsTheQuests()
        {
            OpenQuestWnd();
            Click("m_ActivityBtn");
            Shows("C2M_LoadQuestData {}", "ActivityWnd/m_QuestList/2/m_Name", "Second march");
            // Only quests 1 and 2 appear in the activity list, although quest 3 is in the quest
            // window.
            Assert.Null(Runtime.Find("ActivityWnd/m_QuestList/3"));
        }

        [Fact]
        public void VariousInfoShowsTheRecords()
        {
            OpenQuestWnd();
            Click("m_VariousInfoBtn");
            Shows("C2M_GetVariousInfo {}", "VariousInfoWnd/m_InfoNum", "3");
        }

        /// <summary>
        /// Selects the hero by its unique id, then presses the start button of the slot. For
        /// example, index 1 clicks "m_AdvantureObjs1/m_StartBtn".
        /// </summary>
        static void StartAdvanture(byte cIndex, long lHero)
        {
            Click("m_AdvantureWnd/m_HeroList/" + lHero);
            Click("m_AdvantureObjs" + cIndex + "/m_StartBtn");
        }

        [Fact]
        public void TwoAdventuresStartSpeedUpOneIsRemovedAndBothFinish()
        {
            StartAdvanture(0, 70001);
            Shows("C2M_StartAdvanture {cAdvantureIndex=0, lHeroUniqID=70001}", "m_AdvantureNum", "1/6");
            StartAdvanture(1, 70002);
            Shows("C2M_StartAdvanture {cAdvantureIndex=1, lHeroUniqID=70002}", "m_AdvantureNum", "2/6");
            Assert.Equal("Archer", Text("m_AdvantureObjs1/m_HeroName"));
            Click("m_AdvantureObjs0/m_SpeedUpBtn");
            // The speed-up is paid in points, and the label shows the balance from the reply.
            Shows("C2M_AdvantureAddSpeed {cAdvantureIndex=0}", "m_PointLabel", "45");
            Click("m_AdvantureObjs1/m_RemoveBtn");
            // Removing slot 1 drops the count back to 1/6 and returns hero 70002 to the selectable
            // list, so it can be started again.
            Shows("C2M_RemoveAdvanture {cIndex=1}", "m_AdvantureNum", "1/6");
            Assert.NotNull(Runtime.Find("m_AdvantureWnd/m_HeroList/70002"));
            StartAdvanture(1, 70002);
            // Only the count is waited for here, because the start request for slot 1 was already
            // checked earlier in the test.
            Assert.True(Game.RunUntil(() => Text("m_AdvantureNum") == "2/6"));
            Click("m_AdvantureWnd/m_FinishBtn");
            // A single finish click sends both busy slot indexes in one request.
            Shows("C2M_FinishAdvanture {cIndexs=[0, 1]}", "m_AdvantureNum", "0/6");
            // The expected text is matched exactly, including the missing space after "!" and the
            // trailing space.
            Assert.Equal("Expedition complete!Found: AP potion S ", Text("AlertWnd/m_Message"));
            Assert.Equal(13, GData.PlayerParams.m_HeroDatas[70001].nLevel);
        }

        [Fact]
        public void AdventureRefusalShowsItsNote()
        {
            StartAdvanture(2, 70001);
            Shows("C2M_StartAdvanture {cAdvantureIndex=2, lHeroUniqID=70001}", "AlertWnd/m_Message", _STRINGDATA_.GetString(4315));
            Assert.Equal("0/6", Text("m_AdvantureNum"));
        }

        /// <summary>
        /// Opens the map, selects the map by its id as the object name, and starts the battle.
        /// </summary>
        static void StartMapBattle(uint uMapID)
        {
            Click("m_MapBtn");
            Click("m_MapList/" + uMapID);
            Click("m_GoBattleBtn");
        }

        [Fact]
        public void MapBattleShowsItsItemsAndFirstKillRewardThenFinishReturnsToTheParty()
        {
            StartMapBattle(1);
            Shows("C2M_CreateBattle {uMapID=1}", "m_EnemyList/ListItemObj/m_Name", "Monk");
            Assert.Equal("Swordsman", Text("m_AllyList/ListItemObj/m_Name"));
            Click("BattleWnd/m_VerifyBtn");
            Shows("C2M_VerifyBattle {uMapID=1}", "m_BattleReportWnd/m_Money", "150");
            Assert.Equal("AP potion S", Text("m_BattleReportWnd/m_ItemList/ListItemObj/m_Name"));
            // The first OK shows the first-kill reward note and then the second item list.
            Click("m_BattleReportWnd/m_OKBtn");
            Assert.Equal(_STRINGDATA_.GetString(10175), Text("m_BattleReportWnd/m_Reward"));
            Assert.True(Game.RunUntil(() => Text("m_BattleReportWnd/m_ItemList/ListItemObj/m_Name") == "Smith stone"));
            // The second OK leaves the report and opens the addendum boss window.
            Click("m_BattleReportWnd/m_OKBtn");
            // Hidden and shown again, the window still finishes the battle once.
            GeneralWnd<AddendumBossWnd>.m_Self.ObjShow(false);
            GeneralWnd<AddendumBossWnd>.m_Self.ObjShow(true, 1);
            Click("AddendumBossWnd/m_FinishBtn");
            Recv("C2M_CheckBossOpen {}");
            Assert.True(Game.RunUntil(() => Runtime.Find("BattleWnd/m_BossOpenObj") != null));
            Click("BattleWnd/m_BossOpenObj");
            Assert.Null(Runtime.Find("BattleWnd"));
            Assert.True(Runtime.Find("PartyWnd/m_GoBattleLabel").activeSelf);
            // Exactly one CheckBossOpen request is received, even after the window was hidden and
            // shown again.
            Assert.Single(Regex.Matches(m_Server.Output, "recv C2M_CheckBossOpen"));
        }

        [Fact]
        public void LostBattleOffersNoAddendumBoss()
        {
            StartMapBattle(1);
            Assert.True(Game.RunUntil(() => MainScreen.self.m_BattleWnd != null));
            // The loss is produced by calling BattleFinish directly with bWin false, without
            // asking the server.
            MainScreen.self.m_BattleWnd.BattleFinish(new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_VerifyBattle { bWin = false });
            Click("m_BattleReportWnd/m_OKBtn");
            Assert.Null(Runtime.Find("AddendumBossWnd"));
            Assert.Null(Runtime.Find("BattleWnd"));
        }

        [Fact]
        public void RebirthRevivesTheHeroes()
        {
            StartMapBattle(1);
            // The rebirth button is waited for because the battle window shows only after the
            // server's reply.
            Assert.True(Game.RunUntil(() => Runtime.Find("BattleWnd/m_RebirthBtn") != null));
            Click("BattleWnd/m_RebirthBtn");
            Shows("C2M_BattleRebirth {nThCmd=1}", "BattleWnd/m_RebirthNum", "1");
        }

        [Fact]
        public void PvEBattleIsVerified()
        {
            Click("m_MapBtn");
            Click("m_PvEBtn");
            Click("PvEWnd/m_BattleBtn");
            Assert.Equal("Swordsman", Text("m_AllyList/ListItemObj/m_Name"));
            Click("BattleWnd/m_VerifyBtn");
            Recv("C2M_PvEVerifyBattle {}");
            Assert.True(Game.RunUntil(() => Runtime.Find("m_BattleReportWnd/m_WinObj") != null));
        }

        [Fact]
        public void BattleRefusalShowsItsNote()
        {
            StartMapBattle(3);
            // Map 3 is refused by the server, so only the note appears and no battle window opens.
            Shows("C2M_CreateBattle {uMapID=3}", "AlertWnd/m_Message", _STRINGDATA_.GetString(5001));
            Assert.Null(Runtime.Find("BattleWnd"));
        }

        [Fact]
        public void ChallengeWindowShowsAMissionAndFightsItsBattle()
        {
            Click("m_MapBtn");
            Click("MapWnd2/m_ChallengeBtn");
            Recv("C2M_GetChallengeMissionData {uMapID=2}");
            Assert.True(Game.RunUntil(() => Runtime.Find("ChallengeWnd/m_MissionObj") != null));
            Assert.Equal("2", Text("ChallengeWnd/m_MapID"));
            Click("ChallengeWnd/m_ItemBtn");
            Shows("C2M_GetChallengeAccItem {uSpMapID=2}", "ChallengeWnd/m_BonusItem", "AP potion S");
            Click("ChallengeWnd/m_BattleBtn");
            Shows("C2M_ChallengeCreateBattle {uMapID=2}", "BattleWnd/m_MapLabel", "2");
            Click("BattleWnd/m_VerifyBtn");
            Recv("C2M_ChallengeVerifyBattle {uMapID=2}");
            Assert.True(Game.RunUntil(() => Runtime.Find("m_BattleReportWnd/m_WinObj") != null));
            // A winning challenge sets the first-win flag in the player data.
            Assert.True(GData.PlayerParams.m_LastChallengeFirstWin);
        }

        [Fact]
        public void AddendumBossIsOfferedAfterTheBattleChallengedAndFinished()
        {
            StartMapBattle(1);
            Assert.True(Game.RunUntil(() => Runtime.Find("BattleWnd/m_VerifyBtn") != null));
            Click("BattleWnd/m_VerifyBtn");
            Assert.True(Game.RunUntil(() => Text("m_BattleReportWnd/m_Money") == "150"));
            Click("m_BattleReportWnd/m_OKBtn");
            Click("m_BattleReportWnd/m_OKBtn");
            // The boss picture is set by sprite name as a path that ends with the boss id.
            Assert.Equal("ResDATA/MERC/1/", Runtime.Find("AddendumBossWnd/m_HeroBigPic").GetComponent<UISprite>().spriteName);
            Click("AddendumBossWnd/m_ChallengeBtn");
            Assert.Null(Runtime.Find("AddendumBossWnd"));
            Assert.Equal("Swordsman", Text("m_EnemyList/ListItemObj/m_Name"));
            Click("BattleWnd/m_VerifyBtn");
            Shows("C2M_AddendumBossVerifyBattle {uBossID=1}", "m_BattleReportWnd/m_ItemList/ListItemObj/m_Name", "Old book");
            // Text gives null for a missing label and C# concatenation treats null as empty, so
            // this holds when both labels are empty or absent.
            Assert.Equal("", Text("m_BattleReportWnd/m_Money") + Text("m_BattleReportWnd/m_Exp"));
            Click("m_BattleReportWnd/m_OKBtn");
            // Leaving the report after the boss fight shows the boss-open object, and clicking it
            // closes the battle window.
            Assert.True(Game.RunUntil(() => Runtime.Find("BattleWnd/m_BossOpenObj") != null));
            Click("BattleWnd/m_BossOpenObj");
            Assert.Null(Runtime.Find("BattleWnd"));
        }
    }
}
