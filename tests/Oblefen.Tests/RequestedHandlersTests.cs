/*
 * Exercises party, special area, challenge, guild and friend handlers through the UI, each test
 * logging in for itself. LogIn starts a server on a free port with the shipped replies, optionally
 * replacing one piece of reply text with another so the server answers with a different code. It
 * then resets the player data, starts the game and waits for the main window and two friends.
 * Clicks wait for their target to appear, requests are confirmed from the server log, and notes
 * are compared with string-table text. Text comes from QuestsAndBattlesTests.
 */
using System;
using System.Collections.Generic;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;
using static Oblefen.Tests.QuestsAndBattlesTests;

namespace Oblefen.Tests
{
    /// <summary>The party, the special areas, story B and the all-item upgrade, the guild's battles and
    /// ranks, and the friends' requests, pushes and battle invites, clicked from the main screen
    /// against the shipped replies.</summary>
    public class RequestedHandlersTests : IDisposable
    {
        /// <summary>
        /// Assigned in LogIn rather than in a constructor, and every test calls LogIn before
        /// Dispose runs.
        /// </summary>
        Proc m_Server;

        /// <summary>Logs a fresh player in against the shipped replies on a free port, the text from
        /// in them turned to to.</summary>
        void LogIn(string from = null, string to = null)
        {
            // A free port lets this class run its server without using the fixed port of
            // QuestsAndBattlesTests.
            int port = Game.FreePort();
            m_Server = Game.ShippedServer(port, from, to);
            // GData is static, so new PlayerParams keep data from an earlier test out of this one.
            GData.PlayerParams = new FY.PlayerParams();
            Game.Start();
            LoginTests.LogIn(port);
            // The two friends come from the login replies; waiting for them shows that the friend
            // data has been applied.
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_FriendDatas.Count == 2));
        }

        public void Dispose()
        {
            m_Server.Dispose();
        }

        /// <summary>A click as the player makes it, on the active object of that name or path, once it shows.</summary>
        static void Click(string path)
        {
            // Unlike QuestsAndBattlesTests.Click, this waits for the object to appear before
            // clicking, so windows that open after a reply can be clicked directly.
            Assert.True(Game.RunUntil(() => Runtime.Find(path) != null), path);
            Runtime.Frame();
            Runtime.Find(path).SendMessage("OnClick");
            Runtime.Frame();
        }

        /// <summary>The server got the request, the game running on.</summary>
        void Recv(string request)
        {
            // The request can be given as a prefix such as "C2M_SaveParty", which then matches
            // whatever arguments follow.
            Assert.True(Game.RunUntil(() => m_Server.Output.Contains("recv " + request)), request);
        }

        /// <summary>The server got the request, and the screen then shows the text at path.</summary>
        void Shows(string request, string path, string text)
        {
            // The failure message includes the label's current text.
            Recv(request);
            Assert.True(Game.RunUntil(() => Text(path) == text), path + " = " + Text(path));
        }

        /// <summary>
        /// Expects the alert to show the string-table entry with that id after the request is
        /// logged.
        /// </summary>
        void Note(string request, uint uStringID)
        {
            Shows(request, "AlertWnd/m_Message", _STRINGDATA_.GetString(uStringID));
        }

        /// <summary>
        /// Reads the Info or Name label of each child in child order; the list object must exist
        /// and each child must carry a ListItemObj.
        /// </summary>
        static string[] Lines(string path, bool bInfo)
        {
            List<string> lines = new List<string>();
            foreach (Transform line in Runtime.Find(path).transform)
            {
                ListItemObj item = line.GetComponent<ListItemObj>();
                lines.Add((bInfo ? item.m_Info : item.m_Name).text);
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Selects heroes 70002 and 70003 on the party screen and saves.
        /// </summary>
        void SaveParty()
        {
            Click("m_MapBtn");
            Click("MapWnd2/m_PartyBtn");
            Click("m_SelectList/70002");
            Click("m_SelectList/70003");
            Click("PartyWnd/m_SaveBtn");
        }

        [Fact]
        public void APartyOfTwoIsSavedAndShown()
        {
            LogIn();
            SaveParty();
            // The party is sent as seven slots, with 0 for each empty one.
            Recv("C2M_SaveParty {LogParty=[70002, 70003, 0, 0, 0, 0, 0]}");
            Assert.True(Game.RunUntil(() => Lines("m_PartyObj/m_HeroList", false)[0] == "Archer"));
            Assert.Equal(new[] { "Archer", "Monk" }, Lines("m_PartyObj/m_HeroList", false));
        }

        [Fact]
        public void APartyRefusedShowsItsNote()
        {
            // Changing cType from 0 to 1 in the M2C_SaveParty reply makes the server refuse, so
            // the stored party stays 70001 and 70002.
            LogIn("\"M2C_SaveParty\", \"cType\": 0", "\"M2C_SaveParty\", \"cType\": 1");
            SaveParty();
            Note("C2M_SaveParty", 4631);
            Assert.Equal(new long[] { 70001, 70002 }, GData.PlayerParams.m_Party);
        }

        [Fact]
        public void ASpecialAreaIsOpenedAndTheAreasListed()
        {
            LogIn();
            Click("m_QuestBtn");
            Click("QuestWndList/m_QuestBtn");
            // The special area button appears only after the get button has been clicked.
            Assert.Null(Runtime.Find("QuestWnd/m_SPAreaBtn"));
            Click("QuestWnd/m_GetSPAreaBtn");
            Click("QuestWnd/m_SPAreaBtn");
            Recv("C2M_LoadSPArea {}");
            Assert.True(Game.RunUntil(() => Runtime.Find("VientianeBookWnd/m_SPAreaList/ListItemObj") != null));
            Assert.Equal(new[] { "1", "2" }, Lines("VientianeBookWnd/m_SPAreaList", false));
        }

        /// <summary>Opens the challenge window, which asks for the missions once it has its map.</summary>
        void OpenChallenge()
        {
            Click("m_MapBtn");
            Click("MapWnd2/m_ChallengeBtn");
            Recv("C2M_GetChallengeMissionData {uMapID=2}");
        }

        [Fact]
        public void StoryBIsBoughtWithGems()
        {
            LogIn();
            OpenChallenge();
            Click("ChallengeWnd/m_BuyStoryBBtn");
            Note("C2M_BuyStoryB {uSpMapID=2}", 10618);
            // The point label drops from 50 to 40 when the purchase succeeds.
            Assert.Equal("40", Text("m_PointLabel"));
        }

        [Fact]
        public void StoryBWithoutTheGemsShowsItsNote()
        {
            // Changing cResult from 0 to 2 in the reply makes the purchase fail, so the point
            // label stays at 50.
            LogIn("\"M2C_BuyStoryB\", \"cResult\": 0", "\"M2C_BuyStoryB\", \"cResult\": 2");
            OpenChallenge();
            Click("ChallengeWnd/m_BuyStoryBBtn");
            Note("C2M_BuyStoryB {uSpMapID=2}", 1216);
            Assert.Equal("50", Text("m_PointLabel"));
        }

        [Fact]
        public void TheChallengesBonusItemsAreAllUpgraded()
        {
            LogIn();
            OpenChallenge();
            Click("ChallengeWnd/m_AllItemBtn");
            Shows("C2M_GetChallengeAllItem {uSpMapID=2}", "ChallengeWnd/m_BonusItem", "AP potion M");
            // The item count of 11 comes from the upgrade reply being applied to the player's
            // items.
            Assert.Equal(11, GData.PlayerParams.m_ItemDatas.Count);
        }

        /// <summary>
        /// Creates a guild named Moonlight from the guild list, then opens the tab whose button
        /// name is given.
        /// </summary>
        static void OpenGuild(string button)
        {
            Click("m_GuildBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildListWnd>.m_Self != null));
            GeneralWnd<GuildListWnd>.m_Self.m_GuildNameInput.text = "Moonlight";
            Click("GuildListWnd/m_CreateGuildBtn");
            Click("GuildWnd_Ver2/" + button);
        }

        [Fact]
        public void AGuildBattleIsVerified()
        {
            LogIn();
            OpenGuild("m_MissionBtn");
            Click("GuildMissionWnd/m_BattleBtn");
            Click("BattleWnd/m_VerifyBtn");
            Shows("C2M_GuildVerifyBattle {}", "m_BattleReportWnd/m_Money", "120");
            Assert.Equal("5120", Text("m_MoneyLabel"));
            Assert.Equal(2, GData.PlayerParams.m_GuildMyInfo.iGuildBattleCount);
        }

        [Fact]
        public void AGuildBattleIsBought()
        {
            LogIn();
            OpenGuild("m_MissionBtn");
            Click("GuildMissionWnd/m_BuyBattleBtn");
            // Buying a battle raises the count to 4 and updates the items from the reply.
            Shows("C2M_AddGuildBattleCount {}", "GuildMissionWnd/m_BattleCount", "4");
            Assert.Equal(11, GData.PlayerParams.m_ItemDatas.Count);
        }

        [Fact]
        public void AMembersRankIsChangedButNotThePlayersOwn()
        {
            LogIn();
            OpenGuild("m_MemberBtn");
            Click("m_MemberList/1000010002");
            Click("GuildMemberWnd/m_ChangeTypeBtn");
            Note("C2M_ChangeMemberType {lAid=10002}", 5458);
            // OK closes the first note so the second member can be selected.
            Click("AlertWnd/m_OKBtn");
            Click("m_MemberList/1000010001");
            Click("GuildMemberWnd/m_ChangeTypeBtn");
            // Changing the player's own rank gives a different note than changing another member's
            // rank.
            Note("C2M_ChangeMemberType {lAid=10001}", 5459);
        }

        [Fact]
        public void AFriendRequestIsSentShownAndCancelled()
        {
            LogIn();
            Click("m_FriendBtn");
            Click("m_RandomFriendList/1000010004");
            Click("FriendDataTip/m_AddBtn");
            Recv("C2M_AddNewFriend {lInviteID=1000010004}");
            // The pending request appears in the friend list with its info label set to the invite
            // marker.
            Assert.True(Game.RunUntil(() => Text("m_FriendList/1000010004/m_Info") == "_INVITE_FRIEND_"));
            Click("m_FriendList/1000010004");
            Click("FriendDataTip/m_CancelBtn");
            Recv("C2M_CancelInviteFriend {lFAid=10004}");
            Assert.True(Game.RunUntil(() => Runtime.Find("m_FriendList/1000010004") == null));
            // After the cancel, the remaining friends show their own markers in list order.
            Assert.Equal(new[] { "_FRIEND_", "_UNACCEPT_FRIEND_" }, Lines("m_FriendList", true));
        }

        /// <summary>
        /// Reaches the push button from the AP label through the AP recovery window's friend list.
        /// </summary>
        void PushFriend()
        {
            Click("m_APLabel");
            Click("RecoverApWnd/m_FriendBtn");
            Click("m_FriendList/1000010002");
            Click("FriendDataTip/m_PushBtn");
        }

        [Fact]
        public void AFriendIsPushedForAP()
        {
            LogIn();
            PushFriend();
            Shows("C2M_PushFriend {lFAid=10002}", "AlertWnd/m_Message", "Got 10 AP.");
            // The AP label shows the value after the reward reply.
            Assert.Equal("50/60", Text("m_APLabel"));
        }

        [Fact]
        public void APushRefusedShowsItsNote()
        {
            // Changing cResult from 0 to 1 in the push reply makes the server refuse.
            LogIn("\"M2C_PushFriend\", \"cResult\": 0", "\"M2C_PushFriend\", \"cResult\": 1");
            PushFriend();
            Note("C2M_PushFriend {lFAid=10002}", 5216);
        }

        [Fact]
        public void TheInviteListShowsTwoFriends()
        {
            LogIn();
            Click("m_FriendBtn");
            Click("FriendWnd/m_InviteBattleBtn");
            Recv("C2M_GetInviteBattleFriend {}");
            Assert.True(Game.RunUntil(() => Runtime.Find("InviteFriendBattleWnd/m_FriendList/ListItemObj") != null));
            Assert.Equal(new[] { "1000010002", "1000010004" }, Lines("InviteFriendBattleWnd/m_FriendList", false));
        }

        [Fact]
        public void TheInviteListOverTheBossFightIsHandledWithoutAnError()
        {
            LogIn();
            Click("m_BossFightBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<BossFightWnd>.m_Self != null));
            Click("m_MainBtn");
            // Game.Errors collects the errors logged while the action runs; none may mention an
            // exception when the invite list opens after leaving the boss fight.
            Assert.DoesNotContain("Exception", Game.Errors(() =>
            {
                Click("m_FriendBtn");
                Click("FriendWnd/m_InviteBattleBtn");
                Assert.True(Game.RunUntil(() => Runtime.Find("InviteFriendBattleWnd/m_FriendList/ListItemObj") != null));
            }));
        }
    }
}
