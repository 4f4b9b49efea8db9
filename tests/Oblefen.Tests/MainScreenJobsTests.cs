/*
 * Tests the main screen's jobs as the player clicks them: renaming, the player page, the marquee,
 * the message board, mail and the gift box. The constructor runs for every test. It starts the
 * game, clears the static marquee list and starts a GameServer process on port 7100 with the
 * shipped replies. It then points connection 1 at that server and logs in, waiting for the main
 * window and at least two heroes. Answered matches a request in the server log with the reply sent
 * after it, then runs a few frames so the client handles the reply. Note returns the open alert's
 * text, or null.
 */
using System;
using System.IO;
using Oblefen.Tasks;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The main screen's jobs, clicked as the player does against the shipped replies:
    /// names, the marquee, the message board, mail and the gift box.</summary>
    public class MainScreenJobsTests : IDisposable
    {
        readonly Proc m_Server;

        /// <summary>The server stand-in with the shipped replies, the player logged in on the main screen.</summary>
        public MainScreenJobsTests()
        {
            Game.Start();
            // m_Marquees is static, so clearing it keeps an earlier test's marquee lines from
            // being shown here.
            MarqueeWnd.m_Marquees.Clear();
            m_Server = new Proc("GameServer", "7100 " + Path.Combine(AppContext.BaseDirectory, "replies.json"));
            Assert.True(m_Server.WaitFor("listening"));
            // Only connection entry 1 is changed, whereas LoginTests.PointAt changes every entry.
            _GAMEDATA_<_CONNECTION_>.GetData(1).wPort = 7100;
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            Click(TitleTask.m_TitleWnd.m_LoginBtn);
            // At least two heroes must be loaded, because the player page test clicks the second
            // entry of the hero list.
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_HeroDatas.Count >= 2));
        }

        public void Dispose() { m_Server.Dispose(); }

        static void Click(GameObject button)
        {
            Runtime.Frame();
            button.SendMessage("OnClick");
        }

        /// <summary>Runs the game until the server has answered the request with the reply, and a few frames more.</summary>
        void Answered(string request, string reply)
        {
            Assert.True(Game.RunUntil(() =>
            {
                string output = m_Server.Output;
                int i = output.IndexOf("recv " + request);
                // The reply is searched for only after the request's position. When the same
                // request is sent twice, as in the rename test, an earlier reply cannot satisfy
                // the later wait.
                return i >= 0 && output.IndexOf("send " + reply, i) >= 0;
            }));
            // Ten frames with 10 ms sleeps between them give the client time to receive and apply
            // the reply before the assertions.
            for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(10); Runtime.Frame(); }
        }

        static string Note()
        {
            // Null when no alert is open, so comparisons with expected text simply fail rather
            // than throw.
            return GeneralWnd<AlertWnd>.m_Self == null ? null : GeneralWnd<AlertWnd>.m_Self.m_Message.text;
        }

        [Fact]
        public void RenameIsRefusedForATakenNameThenTakesTheNewName()
        {
            Click(MainScreen.self.m_Rename);
            InputNameWnd wnd = MainScreen.self.m_InputNameWnd;
            wnd.m_NameInput.text = "Ayla";
            Click(wnd.m_OkBtn);
            // A refused rename, with result 3, shows the note and keeps the old name. The accepted
            // one, with result 0, sets the name, closes the input window and hides the rename
            // button.
            Answered("C2M_Rename {new_name=\"Ayla\"}", "M2C_Rename {result=3");
            Assert.Equal("That name is taken.", Note());
            Assert.Equal("Ayla", MainScreen.self.m_PlayerName.text);

            wnd.m_NameInput.text = "Brisa";
            Click(wnd.m_OkBtn);
            Answered("C2M_Rename {new_name=\"Brisa\"}", "M2C_Rename {result=0");
            Assert.Equal("Brisa", MainScreen.self.m_PlayerName.text);
            Assert.True(MainScreen.self.m_InputNameWnd == null);
            Assert.False(MainScreen.self.m_Rename.activeSelf);
        }

        [Fact]
        public void RandomNameFillsTheNameBox()
        {
            Click(MainScreen.self.m_Rename);
            Click(MainScreen.self.m_InputNameWnd.m_RandomBtn);
            Answered("C2M_RandomName", "M2C_RandomName");
            Assert.Equal("Brisa", MainScreen.self.m_InputNameWnd.m_NameInput.text);
        }

        [Fact]
        public void ANewAccountCreatesItsRoleFromTheNameBox()
        {
            // The game is restarted on top of the constructor's log-in, so that a second account
            // can log in against the same server. The reply gives login id 10009 with an empty
            // name.
            Game.Start();
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            TitleTask.m_TitleWnd.m_AccountInput.text = "new-player";
            Click(TitleTask.m_TitleWnd.m_LoginBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_SelfData.login_id == 10009));
            Assert.Equal("", MainScreen.self.m_PlayerName.text);
            Click(MainScreen.self.m_Rename);
            MainScreen.self.m_InputNameWnd.m_NameInput.text = "Brisa";
            Click(MainScreen.self.m_InputNameWnd.m_OkBtn);
            Assert.True(Game.RunUntil(() => MainScreen.self.m_PlayerName.text == "Brisa"));
            // Entering a name for the new account sends C2M_CreateRole rather than C2M_Rename.
            Assert.True(m_Server.WaitFor("recv C2M_CreateRole {pName=\"Brisa\"}"));
            Assert.NotNull(GeneralWnd<MainWnd>.m_Self);
        }

        [Fact]
        public void PlayersPageSendsTheMessageAndTheChosenMainHero()
        {
            ChangeMainHeroWnd page = MainScreen.self.m_ChangeMainHeroWnd;
            page.m_MessageInput.text = "Hello all";
            Click(page.m_MessageBtn);
            Answered("C2M_ChangeMessage {pMessage=\"Hello all\"}", "M2C_ChangeMessage");
            // The reply to the message change sets the level label to string 177 followed by "30".
            Assert.Equal(_STRINGDATA_.GetString(177) + "30", page.m_Level.text);
            Game.KeptLevelAndBag();

            Assert.Equal(GData.PlayerParams.m_HeroDatas.Count, page.m_HeroList.transform.childCount);
            // Child 1 of the hero list is the second hero, so the request is expected to carry
            // 70002.
            Click(page.m_HeroList.transform.GetChild(1).gameObject);
            Answered("C2M_ChangeMainHero {lUniqID=70002}", "M2C_ChangeMainHero {cResult=0");
            Assert.Equal("ResDATA/MERC/2_awake/", MainScreen.self.m_MainHeroPic.spriteName);
        }

        [Fact]
        public void MarqueeShowsTheTwoLinesOneAfterAnother()
        {
            UILabel line = MainScreen.self.m_MarqueeWnd.m_Label;
            Assert.True(Game.RunUntil(() => line.text == "Double drops in the forest this weekend!"));
            // After the first line appears, Runtime.Frame(5f) is enough for the second line to
            // replace it. The marquee then stores "42" under MarqueePlayNow.
            Runtime.Frame(5f);
            Assert.Equal("The guild battle starts at 20:00.", line.text);
            Assert.Equal("42", PlayerPrefs.GetString("MarqueePlayNow"));
        }

        static MsgObj Msg(int i)
        {
            return GeneralWnd<MsgBoardWnd>.m_Self.m_MsgList.transform.GetChild(i).GetComponent<MsgObj>();
        }

        [Fact]
        public void MessageBoardOpensFromTheMainMenuAndLikesAMessage()
        {
            Click(GeneralWnd<MainWnd>.m_Self.m_MsgBoardBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<MsgBoardWnd>.m_Self != null));
            Assert.Equal("Who wants to raid tonight?", Msg(0).m_Info.text);
            Assert.Equal("3", Msg(0).m_LikeNum.text);

            // Liking the first message raises its count from 3 to 4. Liking the second brings the
            // already-liked note, though the request for message 2 is still sent.
            Click(Msg(0).m_LikeBtn);
            Assert.True(Game.RunUntil(() => Msg(0).m_LikeNum.text == "4"));
            Click(Msg(1).m_LikeBtn);
            Assert.True(Game.RunUntil(() => Note() == "You already liked this."));
            Assert.True(m_Server.WaitFor("recv C2M_MsgLike {lMsgID=2}"));

            GeneralWnd<MsgBoardWnd>.m_Self.m_Input.text = "See you at the gate";
            Click(GeneralWnd<MsgBoardWnd>.m_Self.m_SendBtn);
            // A sent message becomes the third entry, at index 2, with the player's own name.
            Assert.True(Game.RunUntil(() => GeneralWnd<MsgBoardWnd>.m_Self.m_MsgList.transform.childCount == 3));
            Assert.Equal("See you at the gate", Msg(2).m_Info.text);
            Assert.Equal("Ayla", Msg(2).m_Name.text);
        }

        /// <summary>The mailbox opened from the main menu, its two mails listed.</summary>
        static MailWnd OpenMailbox()
        {
            Click(GeneralWnd<MainWnd>.m_Self.m_MailBtn);
            MailWnd mail = MainScreen.self.m_MailWnd;
            // Waiting for both mails keeps Mail(mail, 0) and Mail(mail, 1) from reading a list
            // that is still empty.
            Assert.True(Game.RunUntil(() => mail.m_MailList.transform.childCount == 2));
            return mail;
        }

        static MailObj Mail(MailWnd mail, int i)
        {
            return mail.m_MailList.transform.GetChild(i).GetComponent<MailObj>();
        }

        /// <summary>The first mail, with its gift, opened from the list.</summary>
        static MailReadObj ReadFirstMail(MailWnd mail)
        {
            // Clicking a list entry loads the mail with C2M_LoadMailData and shows the read view
            // in place of the list.
            Click(Mail(mail, 0).gameObject);
            Assert.True(Game.RunUntil(() => mail.m_MailRead.gameObject.activeSelf));
            return mail.m_MailRead;
        }

        [Fact]
        public void MailboxListsTwoMailsWithTheirReadMarks()
        {
            MailWnd mail = OpenMailbox();
            Assert.Equal("Welcome gift", Mail(mail, 0).m_Name.text);
            Assert.False(Mail(mail, 0).m_ReadMark.activeSelf);
            Assert.Equal("Cora", Mail(mail, 1).m_Info.text);
            Assert.True(Mail(mail, 1).m_ReadMark.activeSelf);
        }

        [Fact]
        public void ClickingAMailReadsItInPlaceOfTheList()
        {
            MailReadObj read = ReadFirstMail(OpenMailbox());
            Assert.True(m_Server.WaitFor("recv C2M_LoadMailData {lMailID=501}"));
            Assert.Equal("Thank you for playing. Here are some potions.", read.m_Text.text);
            Assert.Equal("AP potion S x5", read.m_Gift.text);
            Assert.True(read.m_GetGiftBtn.activeSelf);
            Assert.False(MainScreen.self.m_MailWnd.m_MailList.gameObject.activeSelf);
        }

        [Fact]
        public void TakingAMailsGiftStoresTheItemsAndTheButtonGoes()
        {
            MailReadObj read = ReadFirstMail(OpenMailbox());
            Click(read.m_GetGiftBtn);
            Assert.True(Game.RunUntil(() => !read.m_GetGiftBtn.activeSelf));
            Assert.True(m_Server.WaitFor("recv C2M_GetMailGift {lMailID=501}"));
            // Taking the gift raises item 101 to 8, while the AP label stays at 40/60, so the
            // items are stored rather than used.
            Assert.Equal(8u, GData.PlayerParams.GetItemNum(101));
            Assert.Equal("40/60", MainScreen.self.m_APLabel.text);
            Game.KeptLevelAndBag(80001);
        }

        [Fact]
        public void DeletingTheSelectedMailsEmptiesTheList()
        {
            MailWnd mail = OpenMailbox();
            // The first delete click comes before the select-all, and the button then turns red.
            // The second click sends both mail ids in a single request, which the Regex count of 1
            // checks. Afterwards the list is empty, the button is black again and the select-all
            // mark is hidden.
            Click(mail.m_DeleteBtn);
            Click(mail.m_AllCheckBtn);
            Assert.Equal("BtnRed", mail.m_DeleteBtnPic.spriteName);
            Click(mail.m_DeleteBtn);
            Assert.True(Game.RunUntil(() => mail.m_MailList.transform.childCount == 0));
            Assert.True(m_Server.WaitFor("recv C2M_DeleteMail {lMailIDs=[501, 502]}"));
            Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(m_Server.Output, "recv C2M_DeleteMail").Count);
            Assert.Equal("BtnBlack", mail.m_DeleteBtnPic.spriteName);
            Assert.False(mail.m_AllCheckBtnSprite.activeSelf);
        }

        [Fact]
        public void SendingAMailGoesToTheInviteIDAndEmptiesItsText()
        {
            MailWnd mail = OpenMailbox();
            // The recipient is typed as a number and sent as lInviteID. The text box empties once
            // the send is done.
            mail.m_SendToInput.text = "1000000007";
            mail.m_SendTitleInput.text = "Hi";
            mail.m_SendTextInput.text = "See you tonight";
            Click(mail.m_SendBtn);
            Assert.True(Game.RunUntil(() => mail.m_SendTextInput.text == ""));
            Assert.True(m_Server.WaitFor("recv C2M_SendMail {lInviteID=1000000007, pTitle=\"Hi\", pText=\"See you tonight\"}"));
        }

        [Fact]
        public void GiftBoxOpensWithTwoGiftsAndTakingOneLeavesTheOther()
        {
            Click(GeneralWnd<MainWnd>.m_Self.m_GiftBoxBtn);
            Assert.True(Game.RunUntil(() => GeneralWnd<GiftBoxWnd>.m_Self != null));
            GiftBoxWnd box = GeneralWnd<GiftBoxWnd>.m_Self;
            Assert.Equal("2", box.m_GiftNum.text);
            Assert.Equal("AP potion M", box.m_GiftList.transform.GetChild(0).GetComponent<ListItemObj>().m_Name.text);

            // Taking the top gift, 601, lowers the count from 2 to 1 and moves the other gift to
            // the top. Item 102 rises to 2.
            Click(box.m_GiftList.transform.GetChild(0).gameObject);
            Assert.True(Game.RunUntil(() => box.m_GiftNum.text == "1"));
            Assert.True(m_Server.WaitFor("recv C2M_GetGiftBox {lGiftID=601}"));
            Assert.Equal("Sign-in ticket", box.m_GiftList.transform.GetChild(0).GetComponent<ListItemObj>().m_Name.text);
            Assert.Equal(2u, GData.PlayerParams.GetItemNum(102));
            Game.KeptLevelAndBag();
        }
    }
}
