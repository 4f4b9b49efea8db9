/*
 * Drives the game against a scripted server on port 7100 that answers from replies.json, then
 * checks what the game shows and what the server logged as received. The constructor starts a
 * fresh game and server for each test, and Dispose shuts that server down, so tests never share
 * one. Most tests wait on conditions with Game.RunUntil, then compare UI text or the order of
 * lines in m_Server.Output. The first test instead runs a separate player from a script of waits,
 * inputs, clicks and dumps, and reads that player's output.
 */
using System;
using System.IO;
using FY.Tasks.Base;
using Oblefen.Tasks;
using TELRELIN.NetworkTasks;
using UnityEngine;
using Xunit;
using static Oblefen.Tests.ShopAndDrawTests;

namespace Oblefen.Tests
{
    /// <summary>What the stand-ins let the player do with the shipped replies: any row of a list,
    /// the slider, the messages the server sends on its own (push) and a dropped link (drop).</summary>
    public class StandInTests : IDisposable
    {
        /// <summary>
        /// Its Output holds the game's requests as "recv ..." lines, and Type sends it commands
        /// such as push and drop.
        /// </summary>
        readonly Proc m_Server;

        public StandInTests()
        {
            // A new PlayerParams is made before Game.Start, so the hero count that LogIn waits for
            // starts from a fresh object.
            GData.PlayerParams = new FY.PlayerParams();
            Game.Start();
            m_Server = new Proc("GameServer", "7100 " + Path.Combine(AppContext.BaseDirectory, "replies.json"));
            // Tests would race the server if they went on before it reports listening.
            Assert.True(m_Server.WaitFor("listening"));
        }

        public void Dispose() { m_Server.Dispose(); }

        void LogIn()
        {
            LoginTests.LogIn(7100);
            // The main window alone is not enough: the wait also needs at least two heroes in
            // m_HeroDatas before a test goes on.
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_HeroDatas.Count >= 2));
        }

        static void Click(string path)
        {
            Assert.True(Game.RunUntil(() => Runtime.Find(path) != null), path);
            // After the object is found, one more frame runs before OnClick is sent to it.
            Runtime.Frame();
            Runtime.Find(path).SendMessage("OnClick");
        }

        [Fact]
        public void PlayerClicksTheSecondMailAndTheSecondMessagesLike()
        {
            // The script logs in, opens the second mail, dumps, goes back to the main screen,
            // likes the second message and dumps again; a #2 suffix picks the second matching
            // object in a list.
            using (Proc player = new Proc("Player", "", "wait 0.3\ninput m_AccountInput player-1\nclick m_LoginBtn\nwait 1.5\n"
                + "click m_MailBtn\nwait 0.5\nclick MailObj#2\nwait 0.5\ndump\nclick m_MainBtn\nwait 0.3\nclick m_MsgBoardBtn\nwait 0.5\nclick m_LikeBtn#2\nwait 0.5\ndump\nquit\n"))
            {
                Assert.True(player.WaitForExit());
                Assert.Contains("m_Text label=\"Meet at the forest gate at 20:00.\"", player.Output);
                Assert.Contains("m_Message label=\"You already liked this.\"", player.Output);
            }
            // The server's log shows which rows were clicked: mail 502 and message 2.
            Assert.Contains("recv C2M_LoadMailData {lMailID=502}", m_Server.Output);
            Assert.Contains("recv C2M_MsgLike {lMsgID=2}", m_Server.Output);
        }

        [Fact]
        public void ApPotionCountStartsAtWhatTheMapNeedsAndFollowsPlusAndMinus()
        {
            LogIn();
            Click("m_MapBtn");
            // The potion count is expected to start from what this map, the third row, needs.
            Click("m_MapList/3");
            Click("m_APLabel");
            Click("RecoverApWnd/m_BuyBtns0");
            // The map needs 2 potions, which would restore 60 AP.
            Assert.Equal("2", Text("UseAPNumWnd/m_SellNumLabel"));
            Assert.Equal("60", Text("UseAPNumWnd/m_RecoveredAP"));
            // Minus takes the count from 2 to 1 and the restored AP from 60 to 50.
            Click("UseAPNumWnd/m_MinusBtn");
            Assert.Equal("1", Text("UseAPNumWnd/m_SellNumLabel"));
            Assert.Equal("50", Text("UseAPNumWnd/m_RecoveredAP"));
            // Plus brings the restored AP back to 60; the count label is not checked again.
            Click("UseAPNumWnd/m_PlusBtn");
            Assert.Equal("60", Text("UseAPNumWnd/m_RecoveredAP"));
        }

        [Fact]
        public void PushedMenuCountsShowAndTheDayChangeLogsInAgain()
        {
            LogIn();
            // push makes the server send the menu counts unasked: 1 for friends and 0 for guild.
            m_Server.Type("push M2C_GetCountByBtnMenuWnd");
            Assert.True(Game.RunUntil(() => MainScreen.self.m_MenuBottoms.m_FriendCount.text == "1"));
            Assert.Equal("0", MainScreen.self.m_MenuBottoms.m_GuildCount.text);

            // Confirming the day-change alert, whose text is string 78, must lead to a reconnect.
            m_Server.Type("push M2C_ChangeDay");
            Assert.True(Game.RunUntil(() => Runtime.Find("AlertWnd/m_Message") != null));
            Assert.Equal(TELRELIN.GameData._STRINGDATA_.GetString(78), Text("AlertWnd/m_Message"));
            Click("AlertWnd/m_OKBtn");
            Assert.True(Game.RunUntil(() => m_Server.Output.Contains("bReconnect=True")));
            // This search starts at the reconnect line, so only a C2M_MapLogin after it counts.
            Assert.True(Game.RunUntil(() => m_Server.Output.IndexOf("recv C2M_MapLogin", m_Server.Output.IndexOf("bReconnect=True")) > 0));
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && MainTask.m_MainTask.bConnected));
        }

        [Fact]
        public void DroppedLinkReconnectsWelcomesBackAndSendsWhatWasKept()
        {
            LogIn();
            NetworkTask network = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            // drop cuts the link from the server side, and the test waits until the client no
            // longer reports Connected.
            m_Server.Type("drop");
            Assert.True(Game.RunUntil(() => network.ConnectStatus != ConnectStatus.Connected));
            // The message-board request made while disconnected is the one expected to be kept and
            // sent after the link is back.
            Click("MainWnd/m_MsgBoardBtn");
            Assert.True(Game.RunUntil(() => Runtime.Find("AlertWnd/m_Message") != null));
            Assert.Equal("Welcome back!", Text("AlertWnd/m_Message"));
            Assert.True(Game.RunUntil(() => m_Server.Output.Contains("recv C2M_UpdateMsgDatas")));
            string output = m_Server.Output;
            // The kept C2M_UpdateMsgDatas must arrive after the last map login.
            Assert.True(output.IndexOf("recv C2M_UpdateMsgDatas") > output.LastIndexOf("recv C2M_MapLogin"));
            // That last map login must come after the disconnected line that follows the first map
            // login, so it is the re-login.
            Assert.True(output.LastIndexOf("recv C2M_MapLogin") > output.IndexOf("disconnected", output.IndexOf("recv C2M_MapLogin")));
        }
    }
}
