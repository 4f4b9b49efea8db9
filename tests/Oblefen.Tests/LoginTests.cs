/*
 * Tests the title task's log-in as the player clicks it, and also provides the helpers that the
 * other test classes use to log in. Server writes the given reply fragments into a per-port JSON
 * file, starts a GameServer process on that port and waits for "listening". PointAt sets every
 * connection entry to that port and waits for the title window. LogIn then fills in the account
 * and clicks the log-in button. EntryWorld's reply sends the client on to the same port, so one
 * process answers both the account log-in and the map log-in.
 */
using System.IO;
using FY.Tasks.Base;
using Oblefen.Tasks;
using TELRELIN.GameData;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The title task's log-in against the server stand-in, as the player clicks it.</summary>
    public class LoginTests
    {
        /// <summary>
        /// The C2M_MapLogin request is answered with these four messages in order. The nAP of 40
        /// and nAPLimit of 60 become the "40/60" AP label that the tests check.
        /// </summary>
        const string MapLogin = @"""C2M_MapLogin"": [
            { ""class"": ""M2C_MapLogin"", ""is_succeeded"": true, ""SelfData"": { ""login_id"": 10001, ""pName"": ""Ayla"", ""nLevel"": 12 } },
            { ""class"": ""M2C_PointsData"", ""nPoints"": 30, ""nFreePoints"": 20 },
            { ""class"": ""M2C_AccResData"", ""nLevel"": 12, ""nMoney"": 5000, ""nAP"": 40, ""nAPLimit"": 60 },
            { ""class"": ""M2C_LoadMainWndData"" } ]";

        /// <summary>The server stand-in on a free port with these replies; the game's connection setting points at it.</summary>
        internal static Proc Server(int port, string replies)
        {
            // Naming the file by port keeps servers on different ports from overwriting each
            // other's replies.
            string file = Path.Combine(Path.GetTempPath(), "replies-" + port + ".json");
            // The fragments are "request": [replies] pairs, so wrapping them in braces makes one
            // JSON object, for example EntryWorld(port) + "," + MapLogin.
            File.WriteAllText(file, "{" + replies + "}");
            Proc server = new Proc("GameServer", port + " " + file);
            Assert.True(server.WaitFor("listening"));
            return server;
        }

        static string EntryWorld(int port)
        {
            return @"""C2A_Login"": [ { ""class"": ""A2C_EntryWorld"", ""id"": 1, ""login_id"": 10001, ""pIP"": ""127.0.0.1"", ""wPort"": " + port + @", ""pVerify"": ""v1"" } ]";
        }

        /// <summary>Every server of the connection setting at this port, once the title window is up.</summary>
        internal static void PointAt(int port)
        {
            // Every connection entry is changed, not just one, so the log-in reaches this server
            // whichever entry is used.
            foreach (_CONNECTION_ connection in _GAMEDATA_<_CONNECTION_>.GetDataList()) connection.wPort = (ushort)port;
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
        }

        internal static void LogIn(int port)
        {
            PointAt(port);
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            // This must follow PointAt, which makes sure that the title window and its account
            // input exist.
            Click(TitleTask.m_TitleWnd.m_LoginBtn);
        }

        /// <summary>A click as the player makes it, once the window has started.</summary>
        internal static void Click(UnityEngine.GameObject button)
        {
            // One frame before the message lets the window start. No frame follows, so callers
            // wait on the result with Game.RunUntil.
            UnityEngine.Runtime.Frame();
            button.SendMessage("OnClick");
        }

        [Fact]
        public void LogInEntersTheWorldAndShowsThePlayer()
        {
            Game.Start();
            int port = Game.FreePort();
            using (Proc server = Server(port, EntryWorld(port) + "," + MapLogin))
            {
                LogIn(port);
                Assert.True(Game.RunUntil(() => MainScreen.self != null && MainScreen.self.m_APLabel.text == "40/60"));
                // The account request is expected to carry uVersion=63 and the typed account.
                Assert.True(server.WaitFor("recv C2A_Login {uVersion=63, pAccount=\"player-1\""));
                Assert.True(server.WaitFor("recv C2M_MapLogin {login_id=10001, pVerify=\"v1\""));
                Assert.Equal("Ayla", MainScreen.self.m_PlayerName.text);
                // A successful log-in swaps the tasks: the main task is present and the title task
                // is gone.
                Assert.NotNull(GData.GetTask(TaskType.MainTask));
                Assert.Null(GData.GetTask(TaskType.TitleTask));
            }
        }

        [Fact]
        public void EachRefusalShowsItsAlertAndReturnsToTheAccountPage()
        {
            // The two arrays are paired by index, so uAct 2 is expected to show string 58 and uAct
            // 9 string 30. Each pass restarts the game on a new port.
            uint[] acts = { 0, 1, 2, 9 };
            uint[] notes = { 28, 31, 58, 30 };
            for (int i = 0; i < acts.Length; i++)
            {
                Game.Start();
                int port = Game.FreePort();
                using (Server(port, @"""C2A_Login"": [ { ""class"": ""A2C_Login"", ""uAct"": " + acts[i] + " } ]"))
                {
                    LogIn(port);
                    Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
                    Assert.Equal(_STRINGDATA_.GetString(notes[i]), AlertWnd.m_Self.m_Message.text);
                    // After a refusal, the account page is shown again and the connecting page is
                    // hidden.
                    Assert.True(TitleTask.m_TitleWnd.m_EnterAccountPage.activeSelf);
                    Assert.False(TitleTask.m_TitleWnd.m_ConnectingPage.activeSelf);
                }
            }
        }

        [Fact]
        public void DisconnectBringsTheAlertWhoseRetryLogsInAgain()
        {
            Game.Start();
            int port = Game.FreePort();
            string replies = EntryWorld(port) + "," + MapLogin;
            // Disposing the first server after the main task starts cuts the connection. This
            // brings up the disconnect alert with string 25.
            using (Proc first = Server(port, replies))
            {
                LogIn(port);
                Assert.True(Game.RunUntil(() => GData.GetTask(TaskType.MainTask) != null));
            }
            Assert.True(Game.RunUntil(() => TitleTask.m_DisConnect != null));
            Assert.Equal(_STRINGDATA_.GetString(25), TitleTask.m_DisConnect.m_Message.text);

            // The second server listens on the same port before any retry is clicked, so the retry
            // has something to reach.
            using (Proc second = Server(port, replies))
            {
                AlertYesNo retry = TitleTask.m_DisConnect;
                Click(retry.m_NoBtn);
                // The first retry brings up a new alert object, so the wait compares it with the
                // one just clicked. Clicking the new alert's No button then produces the map
                // log-in on the second server, flagged with bReconnect=True.
                Assert.True(Game.RunUntil(() => TitleTask.m_DisConnect != null && TitleTask.m_DisConnect != retry));
                Click(TitleTask.m_DisConnect.m_NoBtn);
                Assert.True(Game.RunUntil(() => second.Output.Contains("recv C2M_MapLogin {login_id=10001")));
                Assert.Contains("bReconnect=True", second.Output);
                Assert.True(Game.RunUntil(() => GData.GetTask(TaskType.MainTask) != null && MainScreen.self != null));
            }
        }

        [Fact]
        public void ReadmeCommandsLogInWithTheShippedReplies()
        {
            string replies = Path.Combine(System.AppContext.BaseDirectory, "replies.json");
            using (Proc server = new Proc("GameServer", "7100 " + replies))
            {
                Assert.True(server.WaitFor("listening"));
                // The Player process runs a script that waits, types the account, clicks log-in,
                // waits, dumps the labels and quits. The test waits for it to exit before reading
                // its output.
                using (Proc player = new Proc("Player", "", "wait 0.3\ninput m_AccountInput player-1\nclick m_LoginBtn\nwait 1.5\ndump\nquit\n"))
                {
                    Assert.True(player.WaitForExit());
                    Assert.Contains("m_PlayerName label=\"Ayla\"", player.Output);
                    Assert.Contains("m_APLabel label=\"40/60\"", player.Output);
                }
                // The server is checked after the player exits, confirming that the map log-in
                // reached the server with login id 10001.
                Assert.True(server.WaitFor("recv C2M_MapLogin {login_id=10001"));
            }
        }
    }
}
