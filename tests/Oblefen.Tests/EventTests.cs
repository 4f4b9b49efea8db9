using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>
    /// The boss fight, hit wall, point collection and immediate events, PvP, training and the
    /// rankings, clicked from the main window against the server stand-in with the shipped replies.
    /// </summary>
    public class EventTests
    {
        /// <summary>
        /// Logs in with the shipped replies (each key of <paramref name="replaced"/> answered as it
        /// says instead), clicks each comma-separated button path in turn, and waits for the label
        /// at labelPath to read text (for the object to be shown where text is null), and for shown
        /// to hold when given.
        /// </summary>
        static void Play(string clicks, string request, string labelPath, string text, string replaced = null, Func<bool> shown = null)
        {
            // The file is a JSON object keyed by request class, each key holding an array of reply
            // objects.
            JsonObject replies = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json"))).AsObject();
            if (replaced != null)
                foreach (var reply in JsonNode.Parse(replaced).AsObject().ToArray())
                    replies[reply.Key] = reply.Value.DeepClone();
            // Every case rewrites the same file; xUnit runs the cases of one class one after
            // another, so they don't collide.
            string file = Path.Combine(Path.GetTempPath(), "replies-events.json");
            File.WriteAllText(file, replies.ToJsonString());
            // GData is static, so fresh PlayerParams keep an earlier case's state out of this one.
            GData.PlayerParams = new FY.PlayerParams();
            Game.Start();
            using (Proc server = new Proc("GameServer", "7100 " + file))
            {
                Assert.True(server.WaitFor("listening"));
                Assert.True(Game.RunUntil(() => Runtime.Find("m_AccountInput") != null));
                Runtime.Find("m_AccountInput").GetComponent<UIInput>().text = "player-1";
                // Prepending the login button runs it through the same wait, frame and click as
                // the rest; for example, Skill + "m_UpgradeBtn" becomes
                // "m_LoginBtn,m_HitWallBtn,m_SkillBtn,m_UpgradeBtn".
                foreach (string path in ("m_LoginBtn," + clicks).Split(','))
                {
                    Assert.True(Game.RunUntil(() => Runtime.Find(path) != null), "no " + path);
                    // One frame between finding and clicking lets the new object run Start;
                    // nothing runs after the click until the next wait drives the game.
                    Runtime.Frame();
                    Runtime.Find(path).SendMessage("OnClick");
                }
                // Contains lets a caller give only the start of a request; EachRefusalShowsItsNote
                // passes just "Name {".
                Assert.True(Game.RunUntil(() => server.Output.Contains("recv " + request)), request);
                // With text null, only the label's existence is awaited; otherwise its UILabel
                // text must match exactly.
                Assert.True(Game.RunUntil(() => Runtime.Find(labelPath) != null
                    && (text == null || Runtime.Find(labelPath).GetComponent<UILabel>().text == text)), labelPath + " " + text);
                // With no condition given, the || short-circuits and RunUntil is never called.
                Assert.True(shown == null || Game.RunUntil(shown));
            }
        }

        /// <summary>
        /// The boss chain goes as far as the verify button, so Boss + ",m_HelpBtn" clicks help
        /// after a verified battle.
        /// </summary>
        const string Boss = "m_BossFightBtn,m_ChallengeBtn,m_BattleBtn,m_VerifyBtn";
        /// <summary>
        /// Ends with a comma so that a button name can be appended directly.
        /// </summary>
        const string Skill = "m_HitWallBtn,m_SkillBtn,";
        /// <summary>
        /// Has no trailing comma, so its users begin what they append with ",".
        /// </summary>
        const string Training = "m_FriendBtn,m_FriendList/1000010002,m_TrainingBtn";

        [Theory]
        [InlineData("m_BossFightBtn,m_RankBtn", "C2M_GetRanking {eType=7}", "BossFightWnd/m_GuildRankList")]
        [InlineData("m_HitWallBtn,m_RankBtn", "C2M_GetRanking {eType=8}", "HitWallWnd/m_RankList")]
        [InlineData("m_PointCollectionBtn,m_RankBtn", "C2M_GetRanking {eType=4}", "PointCollectionWnd/m_RankList")]
        [InlineData("m_ImmediateBtn,m_RankBtn", "C2M_GetRanking {eType=9}", "ImmediateWnd/m_RankList")]
        [InlineData("m_ActivityMapBtn,m_RankBtn", "C2M_GetRanking {eType=3}", "ActivityMapWnd/m_RankList")]
        [InlineData("m_RankingBtn", "C2M_GetRanking {eType=0}", "RankingBoardWnd/m_RankList")]
        public void EachRankingOpensFromTheMainWindowWithTwoRows(string clicks, string request, string list)
        {
            // With null text, Play only waits for a first row; the two-row count is checked
            // afterwards.
            Play(clicks, request, list + "/ListItemObj", null);
            Assert.True(Game.RunUntil(() => Runtime.Find(list).transform.childCount == 2));
            Assert.Equal("Top of the board.", Runtime.Find("m_ChampionTalk").GetComponent<UILabel>().text);
        }

        [Theory]
        [InlineData(Boss, "C2M_BossVerifyBattle {}", "m_BossHP", "5000")]
        [InlineData("m_HitWallBtn,m_BattleBtn,m_VerifyBtn", "C2M_HitWallVerifyBattle {}", "m_Injure", "800")]
        [InlineData("m_PointCollectionBtn,m_DefBtn,m_BattleBtn,m_VerifyBtn", "C2M_PointCollectionVerifyBattle {}", "m_BattleReportWnd/m_Reward", "Reward: 30")]
        [InlineData(Training + ",AlertPartyWnd/m_StartBtn,m_VerifyBtn", "C2M_TrainingVerifyBattle {}", "m_EnemyList/ListItemObj/m_Name", "Archer")]
        public void EachBattleIsCreatedAndVerified(string clicks, string request, string labelPath, string text)
        {
            Play(clicks, request, labelPath, text);
            // The shipped verify replies must also bring a win into the battle report.
            Assert.True(Game.RunUntil(() => Runtime.Find("m_BattleReportWnd/m_WinObj") != null));
        }

        [Theory]
        [InlineData("m_BossFightBtn,m_APBtn", "C2M_BuyBossAP {}", "m_Message", "AP bought.")]
        [InlineData("m_HitWallBtn,m_APBtn", "C2M_BuyHitWallAP {}", "m_Message", "AP bought.")]
        [InlineData("m_PointCollectionBtn,m_APBtn", "C2M_BuyPointCollectionAP {}", "m_Message", "AP bought.")]
        [InlineData("m_BossFightBtn,m_AccItemBtn", "C2M_GetBossFightAccItem {}", "m_BonusItem", "AP potion S")]
        [InlineData("m_HitWallBtn,m_AccItemBtn", "C2M_GetHitWallAccItem {}", "m_BonusItem", "AP potion S")]
        [InlineData("m_PointCollectionBtn,m_AccItemBtn", "C2M_GetPointCollectionAccItem {}", "m_BonusItem", "AP potion S")]
        [InlineData("m_ImmediateBtn,m_AccItemBtn", "C2M_GetImmediateDailyRankData {}", "m_BonusItem", "AP potion S")]
        [InlineData("m_BossFightBtn,m_RankRewardBtn", "C2M_GetBossFightRankReward {}", "m_RankReward", "AP potion M")]
        [InlineData("m_BossFightBtn,m_GuildRewardBtn", "C2M_GetBossFightGuildRankReward {}", "m_GuildReward", "AP potion L")]
        [InlineData("m_HitWallBtn,m_RankRewardBtn", "C2M_GetHitWallRankReward {}", "m_RankReward", "AP potion M")]
        [InlineData("m_PointCollectionBtn,m_RankRewardBtn", "C2M_GetPointCollectionRankReward {}", "m_RankReward", "AP potion M")]
        [InlineData("m_ImmediateBtn,m_RankRewardBtn", "C2M_GetImmediatePlaceReward {}", "m_RankReward", "AP potion M")]
        [InlineData("m_ImmediateBtn,m_DailyQuestBtn", "C2M_GetImmediateDailyQuestReward {}", "m_Message", "Received AP potion L.")]
        [InlineData("m_BossFightBtn,m_ReportBtn", "C2M_GetBossReport {}", "m_ReportObj", null)]
        [InlineData(Boss + ",m_HelpBtn", "C2M_BossFightSendFriendHelp {}", "m_Message", "Help sent to friends.")]
        [InlineData(Boss + ",m_FriendHelpBtn,BossFriendWnd/m_HelpBtn", "C2M_BossFightForHelp {lFAid=20002}", "m_Message", "Help request sent.")]
        [InlineData(Skill + "m_BuySkillPointBtn,m_BuyBtn", "C2M_HitWallBuySkillPoint {}", "m_Message", "Got 3 skill points.")]
        [InlineData(Skill + "m_UpgradeBtn", "C2M_HitWallUpgradeSkill {bType=1}", "m_Message", "Skill upgraded.")]
        [InlineData(Skill + "m_ResetBtn", "C2M_HitWallResetSkill {}", "m_Message", "Skills reset.")]
        [InlineData("m_PointCollectionBtn,m_DefBtn", "C2M_GetPointCollectionDef {}", "m_DefHeroList/ListItemObj/m_Name", "Archer")]
        [InlineData("m_PvPBtn,m_BuyCountBtn", "C2M_BuyPvPBattleCount {}", "m_Message", "PvP battles bought.")]
        public void EachButtonSendsItsRequestAndShowsTheReply(string clicks, string request, string labelPath, string text)
        {
            Play(clicks, request, labelPath, text);
        }

        [Fact]
        public void ThePartySetAsThePvPTeamShowsBothHeroes()
        {
            // The defender row's name reads "100", and the extra condition waits for the team list
            // to hold both heroes.
            Play("m_PvPBtn,m_EditBtn,m_SetTeamBtn", "C2M_SetPvPTeam {lHeroUniqIDs=[70001, 70002]}", "m_DefenderList/ListItemObj/m_Name", "100", null,
                () => Runtime.Find("PvPWnd/m_TeamList").transform.childCount == 2);
        }

        [Theory]
        [InlineData("m_BossFightBtn,m_APBtn", @"{ ""C2M_BuyBossAP"": [ { ""class"": ""M2C_BuyBossAP"", ""bResult"": 2 } ] }", "You cannot challenge now.")]
        [InlineData(Skill + "m_UpgradeBtn", @"{ ""C2M_HitWallUpgradeSkill"": [ { ""class"": ""M2C_HitWallUpgradeSkill"", ""cResult"": 1 } ] }", "The skill is at max level.")]
        [InlineData("m_PointCollectionBtn,m_DefBtn", @"{ ""C2M_GetPointCollectionDef"": [ { ""class"": ""M2C_GetPointCollectionDef"", ""bResult"": 4 } ] }", "Not enough AP.")]
        [InlineData("m_ImmediateBtn,m_DailyQuestBtn", @"{ ""C2M_GetImmediateDailyQuestReward"": [ { ""class"": ""M2C_GetImmediateDailyQuestReward"", ""cResult"": 3 } ] }", "Already joined today.")]
        [InlineData("m_PvPBtn,m_BuyCountBtn", @"{ ""C2M_BuyPvPBattleCount"": [ { ""class"": ""M2C_BuyPvPBattleCount"", ""result"": 1 } ] }", "Not enough gems.")]
        [InlineData(Training + ",AlertPartyWnd/m_StartBtn", @"{ ""C2M_StartTrainingBattle"": [ { ""class"": ""M2C_StartTrainingBattle"", ""cResult"": 2 } ] }", "No training battles left.")]
        public void EachRefusalShowsItsNote(string clicks, string replaced, string note)
        {
            // The request awaited is the override's only key plus " {", for example "C2M_BuyBossAP
            // {"; the same JSON replaces that reply, so its result code must give the note in
            // m_Message.
            Play(clicks, JsonNode.Parse(replaced).AsObject().First().Key + " {", "m_Message", note, replaced);
        }
    }
}
