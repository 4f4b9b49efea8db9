/*
 * Opens the gem store, the friend and guild member lists, the quest window and the tutorial on
 * data loaded into GData.PlayerParams. Each test clicks list rows and checks the labels that
 * result. Lines reads a grid's name or info labels in child order. It throws if a child lacks a
 * ListItemObj.
 */
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The store, friends, guild, quest and tutorial screens, opened on the player's data.</summary>
    public class ScreensCTests
    {
        public ScreensCTests() { Game.Start(); }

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

        [Fact]
        public void BuyingAPackageAsksTheStoreAndGrantsNothing()
        {
            BuyPointWnd wnd = GeneralWnd<BuyPointWnd>.Create("BuyPointWnd", "ResGUI/BuyPointWnd/");
            Runtime.Frame();
            // The three package buttons are named by product id and listed in that order.
            Assert.Equal(new[] { "gems_60", "gems_300", "monthly_pass" }, Lines(wnd.m_BuyBtnList));
            int nPoints = GData.PlayerParams.GetPoints();
            Assert.Equal(nPoints.ToString(), wnd.m_PointNum.text);

            // Clicking the second package records gems_300 as the last entry of
            // BuyPointWnd.m_Iabs, while the point count stays unchanged.
            wnd.m_BuyBtnList.transform.GetChild(1).gameObject.SendMessage("OnClick");
            Assert.Equal(nPoints, GData.PlayerParams.GetPoints());
            Assert.Equal("gems_300", BuyPointWnd.m_Iabs[BuyPointWnd.m_Iabs.Count - 1].pProduct);
        }

        [Fact]
        public void FriendsAndGuildMembersAreListedByInviteID()
        {
            GData.PlayerParams.LoadFriendData(new[] { new CLIENT_FRIEND_DATA { dbFriendData = new DB_FRIEND_DATA { lFAid = 7, uStatus = 2 } } });
            // Setting the next random-friend update to the largest possible time means that time
            // is never reached while the test runs.
            GData.PlayerParams.lNextUpdateRandomFriendTime = long.MaxValue;
            FriendWnd friends = GeneralWnd<FriendWnd>.Create("FriendWnd", "ResGUI/FriendWnd/");
            friends.Init(FriendWnd.WndType.FRIEND_MENU);
            // The test expects the status code 5243 to display the sent-request message.
            friends.SetInputStatus(5243);
            // Account 7 is listed with invite ID 1000000007, and guild member 3 below is listed as
            // 1000000003.
            Assert.Equal(new[] { "1000000007" }, Lines(friends.m_FriendList));
            Assert.Equal("Friend request sent.", friends.m_InputStatus.text);

            friends.m_FriendList.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Equal("1000000007", GeneralWnd<FriendDataTip>.m_Self.m_InviteID.text);
            // An empty mail reply is enough to close the friend tip.
            GeneralWnd<FriendDataTip>.m_Self.SendMailResult(new M2C_SendMail());
            Assert.True(GeneralWnd<FriendDataTip>.m_Self == null);

            GuildMemberWnd members = GeneralWnd<GuildMemberWnd>.Create("GuildMemberWnd", "ResGUI/GuildMemberWnd/");
            members.Init(new List<DB_GUILD_MEMBER_DATA> { new DB_GUILD_MEMBER_DATA { lAid = 3, iGuildBattleCount = 2 } }, GuildMemberWnd.WNDTYPE.RECRUIT);
            Assert.Equal(new[] { "1000000003" }, Lines(members.m_MemberList));
            // The info line shows the member's guild battle count of 2, and in recruit mode the
            // member title stays hidden.
            Assert.Equal(new[] { "2" }, Lines(members.m_MemberList, true));
            Assert.False(members.m_MemberTitle.activeSelf);
        }

        [Fact]
        public void QuestWindowShowsThePickedQuestAndTheTutorialPlaysItsGroups()
        {
            GData.PlayerParams.LoadQuestData(new[] { new DB_QUEST_DATA { uQuestID = 1 }, new DB_QUEST_DATA { uQuestID = 2 } });
            QuestWnd quests = GeneralWnd<QuestWnd>.Create("QuestWnd", "ResGUI/QuestWnd/");
            Runtime.Frame();
            // Quests 1 and 2 become the first two rows. Clicking the second row makes it the quest
            // target and shows its comment.
            Assert.Equal(new[] { "First march", "Second march" }, Lines(quests.m_QuestList));
            quests.m_QuestList.transform.GetChild(1).gameObject.SendMessage("OnClick");
            Assert.Equal(2u, quests.m_QuestTarget.m_QuestDBData.uQuestID);
            Assert.Equal("Clear the second map", quests.m_TipComment.text);
            quests.CloseQuestTip();
            Assert.False(quests.m_QuestTip.activeSelf);

            int ended = 0;
            // Two groups are queued, 28 with an end callback and then 29. The first Next click
            // ends group 28, runs its callback once and moves the play index to group 29. The
            // second click closes the window.
            NewHandWnd.ShowNewHand(28, () => ended++);
            NewHandWnd.ShowNewHand(29u);
            Runtime.Frame();
            Assert.Equal("28", NewHandWnd.m_Self.m_GroupNum.text);
            NewHandWnd.m_Self.m_NextBtn.SendMessage("OnClick");
            Assert.Equal(1, ended);
            Assert.Equal(29u, NewHandWnd.m_Self.m_Group[NewHandWnd.m_Self.m_uPlayIndex].uGroup);
            NewHandWnd.m_Self.m_NextBtn.SendMessage("OnClick");
            Assert.True(NewHandWnd.m_Self == null);
        }
    }
}
