using System;
using System.Collections.Generic;
using System.IO;
using Oblefen.Tasks;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>Friends, shares, the guild and the casino, clicked from the main screen against the
    /// server stand-in with the shipped replies.</summary>
    public class FriendGuildCasinoTests : IDisposable
    {
        /// <summary>
        /// The server for this test; xUnit builds a new instance for each test, so each one starts
        /// and disposes its own server on the fixed port 7100, which works only because tests in
        /// the assembly run one at a time.
        /// </summary>
        readonly Proc m_Server;

        /// <summary>
        /// Order matters here: the game is restarted first so no window from an earlier test
        /// remains, and the server must print listening before the title screen's login can reach
        /// it. The final wait holds until the main window exists and two friend entries have
        /// arrived, so every test starts on the main screen with both friends loaded.
        /// </summary>
        public FriendGuildCasinoTests()
        {
            // The player's state as a fresh start of the program has it.
            GData.PlayerParams = new FY.PlayerParams();
            Game.Start();
            // The arguments are the port and the path of replies.json next to the test binaries;
            // Proc runs GameServer.dll through dotnet and gathers its output.
            m_Server = new Proc("GameServer", "7100 " + Path.Combine(AppContext.BaseDirectory, "replies.json"));
            Assert.True(m_Server.WaitFor("listening"));
            // RunUntil gives up after five seconds of frames, so a title window that never appears
            // fails the test here instead of hanging it.
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            Click(TitleTask.m_TitleWnd.m_LoginBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_FriendDatas.Count == 2));
        }

        public void Dispose()
        {
            // Kills the server only if it is still running and waits for it to end before the next
            // test starts its own.
            m_Server.Dispose();
        }

        /// <summary>
        /// Runs one frame before sending, so whatever the previous step created gets a frame before
        /// the click; the click itself is Unity's SendMessage calling the button's OnClick handler.
        /// </summary>
        static void Click(GameObject button)
        {
            Runtime.Frame();
            button.SendMessage("OnClick");
        }

        /// <summary>
        /// Returns the child at index in transform order; an index past the last child throws from
        /// the list indexer, which fails the test.
        /// </summary>
        static GameObject Line(UIGrid list, int index)
        {
            List<Transform> lines = new List<Transform>();
            foreach (Transform child in list.transform) lines.Add(child);
            return lines[index].gameObject;
        }

        /// <summary>
        /// Reads the m_Info label of each line in transform order, which is the order the
        /// assertions compare against.
        /// </summary>
        static string[] Infos(UIGrid list)
        {
            List<string> infos = new List<string>();
            foreach (Transform child in list.transform) infos.Add(child.GetComponent<ListItemObj>().m_Info.text);
            return infos.ToArray();
        }

        /// <summary>
        /// True once an alert shows exactly this message; any other message keeps it waiting until
        /// the five seconds run out and it returns false.
        /// </summary>
        static bool Note(string text)
        {
            return Game.RunUntil(() => AlertWnd.m_Self != null && AlertWnd.m_Self.m_Message.text == text);
        }

        void Sent(string request)
        {
            Assert.True(m_Server.WaitFor("recv " + request));
        }

        /// <summary>
        /// The extra frame lets MainScreen set m_FriendWnd after the click; the window is read only
        /// after that frame.
        /// </summary>
        static FriendWnd OpenFriends()
        {
            Click(GeneralWnd<MainWnd>.m_Self.m_FriendBtn);
            Runtime.Frame();
            return MainScreen.self.m_FriendWnd;
        }

        /// <summary>
        /// The frame after the click lets the tip's singleton be set; if no tip has appeared by
        /// then, the result is null.
        /// </summary>
        static FriendDataTip OpenTip(UIGrid list, int index)
        {
            Click(Line(list, index));
            Runtime.Frame();
            return GeneralWnd<FriendDataTip>.m_Self;
        }

        [Fact]
        public void AddingARandomPlayerSendsTheRequest()
        {
            FriendWnd wnd = OpenFriends();
            // The random entries arrive from the server after the window opens, so the list is
            // awaited before its first line is clicked.
            Assert.True(Game.RunUntil(() => wnd.m_RandomFriendList.transform.childCount == 2));
            FriendDataTip tip = OpenTip(wnd.m_RandomFriendList, 0);
            // A random player's tip hides delete, and its add button sends the invite for that
            // entry; after the reply, the status line reports it and the tip is closed.
            Assert.False(tip.m_DeleteBtn.activeSelf);
            Click(tip.m_AddBtn);
            Sent("C2M_AddNewFriend {lInviteID=1000010004}");
            Assert.True(Game.RunUntil(() => wnd.m_InputStatus.text == "Friend request sent."));
            Assert.True(GeneralWnd<FriendDataTip>.m_Self == null);
        }

        [Fact]
        public void AgreeingToARequestMakesAFriend()
        {
            FriendWnd wnd = OpenFriends();
            Click(OpenTip(wnd.m_FriendList, 1).m_AgreeBtn);
            Sent("C2M_AgreeFriend {lFAid=10003}");
            Assert.True(Note("You are now friends."));
            // After the reply, the former request reads _FRIEND_ like the first line.
            Assert.Equal(new[] { "_FRIEND_", "_FRIEND_" }, Infos(wnd.m_FriendList));
        }

        [Fact]
        public void RefusingARequestDropsIt()
        {
            FriendWnd wnd = OpenFriends();
            FriendDataTip tip = OpenTip(wnd.m_FriendList, 1);
            // A pending request's tip hides add, leaving refuse and agree.
            Assert.False(tip.m_AddBtn.activeSelf);
            Click(tip.m_RefuseBtn);
            Sent("C2M_NoAgreeFriend {lFAid=10003}");
            // The refused entry is removed instead of relabelled, so the count drops from 2 to 1
            // and only the accepted friend remains.
            Assert.True(Game.RunUntil(() => wnd.m_FriendList.transform.childCount == 1));
            Assert.Equal(new[] { "_FRIEND_" }, Infos(wnd.m_FriendList));
        }

        [Fact]
        public void DeletingAFriend()
        {
            FriendWnd wnd = OpenFriends();
            Click(OpenTip(wnd.m_FriendList, 0).m_DeleteBtn);
            Sent("C2M_DeleteFriend {lFAid=10002}");
            Assert.True(Note("Friend removed."));
            Assert.Equal(new[] { "_UNACCEPT_FRIEND_" }, Infos(wnd.m_FriendList));
        }

        [Fact]
        public void TheTicketAndTheLinkBoxGiveLinkPoints()
        {
            FriendWnd wnd = OpenFriends();
            // The ticket and the link box are separate requests with separate notes, 10 and 50
            // points; the link total is checked only once, after both replies.
            Click(OpenTip(wnd.m_FriendList, 0).m_TicketBtn);
            Sent("C2M_FriendTicket {lFAid=10002}");
            Assert.True(Note("Got 10 link points from friends."));
            Click(wnd.m_LinkBoxBtn);
            Sent("C2M_GetLinkBox {}");
            Assert.True(Note("Got 50 link points."));
            Assert.Equal(360, GData.PlayerParams.m_SelfData.nLink);
        }

        [Fact]
        public void LineAndTwitterSharesCloseTheSharePanel()
        {
            FriendWnd wnd = OpenFriends();
            Click(wnd.m_ShareBtn);
            // The Line reply closes the share panel, so the panel is opened again and checked open
            // before the Twitter share; closing is the only effect checked for either gift.
            Click(wnd.m_LineBtn);
            Sent("C2M_GetLineShareGift {}");
            Assert.True(Game.RunUntil(() => !wnd.m_ShareWnd.activeSelf));
            Click(wnd.m_ShareBtn);
            Assert.True(wnd.m_ShareWnd.activeSelf);
            Click(wnd.m_TwitterBtn);
            Sent("C2M_GetTwitterShareGift {}");
            Assert.True(Game.RunUntil(() => !wnd.m_ShareWnd.activeSelf));
        }

        static GuildListWnd OpenGuildList()
        {
            Click(GeneralWnd<MainWnd>.m_Self.m_GuildBtn);
            // Both guilds of the shipped list must be present, so callers can click lines by
            // index.
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildListWnd>.m_Self != null && GeneralWnd<GuildListWnd>.m_Self.m_GuildList.transform.childCount == 2));
            return GeneralWnd<GuildListWnd>.m_Self;
        }

        /// <summary>
        /// Fills the name and clicks create, returning the guild window once it exists; it does not
        /// check the request, so tests that care call Sent themselves.
        /// </summary>
        static GuildWnd_Ver2 CreateGuild(GuildListWnd list, string pName)
        {
            list.m_GuildNameInput.text = pName;
            Click(list.m_CreateGuildBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildWnd_Ver2>.m_Self != null));
            return GeneralWnd<GuildWnd_Ver2>.m_Self;
        }

        [Fact]
        public void ATakenNameIsRefusedAndANewGuildIsEntered()
        {
            GuildListWnd list = OpenGuildList();
            list.m_GuildNameInput.text = "Starfall";
            Click(list.m_CreateGuildBtn);
            Assert.True(Note("That guild name is taken."));
            GuildWnd_Ver2 guild = CreateGuild(list, "Moonlight");
            Sent("C2M_CreateGuild {pName=\"Moonlight\"}");
            // The frame lets the window fill its name label before it is compared.
            Runtime.Frame();
            Assert.Equal("Moonlight", guild.m_GuildName.text);
            // An active m_Rename means the new guild can still be renamed; TheGuildIsRenamedOnce
            // checks that it is hidden after one rename.
            Assert.True(guild.m_Rename.activeSelf);
        }

        [Fact]
        public void TheGuildIsRenamedOnce()
        {
            GuildWnd_Ver2 guild = CreateGuild(OpenGuildList(), "Moonlight");
            Click(guild.m_Rename);
            guild.m_RenameInput.text = "Moonrise";
            Click(guild.m_RenameOkBtn);
            Sent("C2M_RenameGuild {name=\"Moonrise\"}");
            Assert.True(Note("Name changed."));
            Assert.Equal("Moonrise", guild.m_GuildName.text);
            // After one rename the rename button is hidden, so the name can change only once from
            // this window.
            Assert.False(guild.m_Rename.activeSelf);
        }

        [Fact]
        public void AGuildOfTheListIsAskedToJoin()
        {
            GuildListWnd list = OpenGuildList();
            // Opening the list window sends C2M_EnterGuild, and it is checked before any line is
            // clicked.
            Sent("C2M_EnterGuild {}");
            Click(Line(list.m_GuildList, 0));
            Runtime.Frame();
            Assert.Equal("Starfall", GeneralWnd<GuildDetailWnd>.m_Self.m_GuildName.text);
            Click(GeneralWnd<GuildDetailWnd>.m_Self.m_AskBtn);
            Sent("C2M_GuildAsk {lGid=21}");
            Assert.True(Note("Applied to guild Starfall."));
            Assert.Equal("Starfall", list.m_AskGuildName.text);
            Assert.True(GeneralWnd<GuildDetailWnd>.m_Self == null);
        }

        [Fact]
        public void TheMemberListShowsTwoMembersAndNamesAReserveLeader()
        {
            Click(CreateGuild(OpenGuildList(), "Moonlight").m_MemberBtn);
            // The member lines come from a reply, so the wait needs both the window and its two
            // lines.
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildMemberWnd>.m_Self != null && GeneralWnd<GuildMemberWnd>.m_Self.m_MemberList.transform.childCount == 2));
            GuildMemberWnd wnd = GeneralWnd<GuildMemberWnd>.m_Self;
            Assert.Equal(new[] { "3", "2" }, Infos(wnd.m_MemberList));
            // Outside recruit mode the agree button is hidden.
            Assert.False(wnd.m_AgreeBtn.activeSelf);
            Click(Line(wnd.m_MemberList, 1));
            Click(wnd.m_ReserveLeaderBtn);
            Sent("C2M_SetReserveLeader {lAid=10002}");
            Assert.True(Note("Reserve leader set."));
        }

        [Theory]
        [InlineData("m_AgreeBtn", "True", "Application accepted.")]
        [InlineData("m_RefuseBtn", "False", "Application declined.")]
        public void TheRecruitsAreListedAndOneAnswered(string button, string agree, string note)
        {
            Click(CreateGuild(OpenGuildList(), "Moonlight").m_RecruitBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildMemberWnd>.m_Self != null && GeneralWnd<GuildMemberWnd>.m_Self.m_MemberList.transform.childCount == 1));
            GuildMemberWnd wnd = GeneralWnd<GuildMemberWnd>.m_Self;
            // Recruit mode shows its title and hides the reserve-leader button used for members.
            Assert.True(wnd.m_RecruitTitle.activeSelf);
            Assert.False(wnd.m_ReserveLeaderBtn.activeSelf);
            Click(Line(wnd.m_MemberList, 0));
            Click(button == "m_AgreeBtn" ? wnd.m_AgreeBtn : wnd.m_RefuseBtn);
            Sent("C2M_ReplyGuildRecruit {lAid=10006, bAgree=" + agree + "}");
            Assert.True(Note(note));
        }

        [Fact]
        public void TheBoardsAreSetFromTheInput()
        {
            GuildWnd_Ver2 guild = CreateGuild(OpenGuildList(), "Moonlight");
            // The same input field feeds both boards, so it is rewritten before the second button.
            guild.m_BoardInput.text = "Raid at nine";
            Click(guild.m_BulletinBoardBtn);
            Sent("C2M_SetBulletinBoard {pBoard=\"Raid at nine\"}");
            // The bulletin board is awaited, while the recruit board is compared right after its
            // request is seen.
            Assert.True(Game.RunUntil(() => guild.m_BulletinBoard.text == "Raid at nine"));
            guild.m_BoardInput.text = "All welcome";
            Click(guild.m_RecruitBoardBtn);
            Sent("C2M_SetRecruitBoard {pBoard=\"All welcome\"}");
            Assert.Equal("All welcome", guild.m_RecruitBoard.text);
        }

        [Fact]
        public void LeavingTheGuildReturnsToTheMainWindow()
        {
            Click(CreateGuild(OpenGuildList(), "Moonlight").m_LeaveBtn);
            Sent("C2M_DropGuild {}");
            Assert.True(Note("You left the guild."));
            Assert.True(GeneralWnd<MainWnd>.m_Self != null);
            // Leaving returns to the main window and sets the guild id in the player data to 0.
            Assert.Equal(0, GData.PlayerParams.m_GuildInfo.lGid);
        }

        [Fact]
        public void GuildMessagesAreSentAndOlderOnesRead()
        {
            Click(CreateGuild(OpenGuildList(), "Moonlight").m_MessageBtn);
            // The count label starts at 2 from the reply; sending adds one and clears the input.
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildMessageWnd>.m_Self != null && GeneralWnd<GuildMessageWnd>.m_Self.m_MsgNum.text == "2"));
            GuildMessageWnd wnd = GeneralWnd<GuildMessageWnd>.m_Self;
            wnd.m_Input.text = "Hello all";
            Click(wnd.m_SendBtn);
            Sent("C2M_SendGuildMsg {pMsg=\"Hello all\"}");
            Assert.True(Game.RunUntil(() => wnd.m_MsgNum.text == "3"));
            Assert.Equal("", wnd.m_Input.text);
            Click(wnd.m_MoreMsgBtn);
            // The more-messages request sends the current count, 3, and the older messages bring
            // the label to 5, that is 3 plus 2.
            Sent("C2M_GetOldGuildMsg {nMsgCount=3}");
            Assert.True(Game.RunUntil(() => wnd.m_MsgNum.text == "5"));
        }

        [Fact]
        public void TheMoneyTreeGivesGold()
        {
            Click(CreateGuild(OpenGuildList(), "Moonlight").m_MoneyTreeBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildMoneyTreeWnd>.m_Self != null));
            Click(GeneralWnd<GuildMoneyTreeWnd>.m_Self.m_PlayBtn);
            Sent("C2M_PlayMoneyTree {}");
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildMoneyTreeWnd>.m_Self.m_Money.text == "5800"));
        }

        [Fact]
        public void AGuildTechIsResearched()
        {
            Click(CreateGuild(OpenGuildList(), "Moonlight").m_WorkShopBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<GuildWorkShopWnd>.m_Self != null));
            GuildWorkShopWnd wnd = GeneralWnd<GuildWorkShopWnd>.m_Self;
            // One extra frame lets the tech list fill before its only line is read.
            Runtime.Frame();
            Assert.Equal(new[] { "30" }, Infos(wnd.m_TechList));
            // Clicking the line sends the research for tech 201 straight away, and after the
            // donation note its info rises from 30 to 50.
            Click(Line(wnd.m_TechList, 0));
            Sent("C2M_GuildTechResearch {uTechID=201}");
            Assert.True(Note("Donation received."));
            Assert.Equal(new[] { "50" }, Infos(wnd.m_TechList));
        }

        [Fact]
        public void AGuildBattleStartsFromTheMissions()
        {
            Click(CreateGuild(OpenGuildList(), "Moonlight").m_MissionBtn);
            // One frame after the click, the mission window shows 3 battles.
            Runtime.Frame();
            Assert.Equal("3", GeneralWnd<GuildMissionWnd>.m_Self.m_BattleCount.text);
            Click(GeneralWnd<GuildMissionWnd>.m_Self.m_BattleBtn);
            Sent("C2M_GuildCreateBattle {}");
            // The battle reply opens a battle window on MainScreen with the guild stage type.
            Assert.True(Game.RunUntil(() => MainScreen.self.m_BattleWnd != null));
            Assert.Equal(BattleWnd.STAGETYPE.GUILD_STAGE, MainScreen.self.m_BattleWnd.m_StageType);
        }

        /// <summary>
        /// Waits for the window, then one more frame so its content is set before tests read its
        /// buttons and labels.
        /// </summary>
        static CasinoWnd OpenCasino()
        {
            Click(GeneralWnd<MainWnd>.m_Self.m_CasinoBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<CasinoWnd>.m_Self != null));
            Runtime.Frame();
            return GeneralWnd<CasinoWnd>.m_Self;
        }

        [Fact]
        public void SigningUpForTheCasinoEntersTheStage()
        {
            CasinoWnd wnd = OpenCasino();
            Click(wnd.m_SignUpBtn);
            Sent("C2M_SignCasinoKnockout {nStage=0}");
            Assert.True(Note("Entry complete."));
            // After the entry note, the entry marker is active.
            Assert.True(wnd.m_EntryObj.activeSelf);
        }

        [Fact]
        public void ABetOnTheFightersClosesTheirWindow()
        {
            Click(OpenCasino().m_FightersBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<BetTargetWnd>.m_Self != null));
            Click(GeneralWnd<BetTargetWnd>.m_Self.m_BetBtn);
            Sent("C2M_GamblerBetEntrant {nStage=0}");
            Assert.True(Note("Bet placed."));
            // The bet closes the fighters window and leaves 400 casino coins in the player data.
            Assert.True(GeneralWnd<BetTargetWnd>.m_Self == null);
            Assert.Equal(400, GData.PlayerParams.m_SelfData.nCasinoCoin);
        }

        [Fact]
        public void TheReviewOfTheTopEightTakesABet()
        {
            Click(OpenCasino().m_ReviewBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<TopEightReviewWnd>.m_Self != null));
            TopEightReviewWnd review = GeneralWnd<TopEightReviewWnd>.m_Self;
            Click(review.m_BetBtn);
            Sent("C2M_GamblerBetEntrant {nStage=0}");
            // The review's own bet button sends the same request as the fighters window and hides
            // itself after the reply.
            Assert.True(Game.RunUntil(() => !review.m_BetBtn.activeSelf));
        }

        [Fact]
        public void TheResultShowsAndTheRewardPays()
        {
            CasinoWnd wnd = OpenCasino();
            // The result area is hidden first, so its becoming active can come only from the
            // result reply.
            wnd.m_ResultArea.SetActive(false);
            Click(wnd.m_ResultBtn);
            Sent("C2M_GamblerGetResult {nStage=0}");
            Assert.True(Game.RunUntil(() => wnd.m_ResultArea.activeSelf));
            Click(wnd.m_RewardBtn);
            Sent("C2M_GamblerGetReward {nStage=0}");
            Assert.True(Note("You won 200 coins!"));
            // Both the 200 in the note and the label's 600 come from the replies; the label is
            // compared as text.
            Assert.Equal("600", wnd.m_CasinoCoin.text);
        }
    }
}
