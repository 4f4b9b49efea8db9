/*
 * Tests the title screen against scripted servers that each test starts through Server on a free
 * port. Server's JSON maps a request name to the replies to send, and a key may add a field match
 * such as pAccount=taken that is listed ahead of the plain name. Ports from Game.FreePort are
 * written into the _CONNECTION_ rows so that the game reaches these servers. Each server's Output
 * then shows what the game sent. The tests cover server choice, the Japan terms window,
 * check-point mode across two servers, and the messages for register and secret-login answers.
 */
using Oblefen.Tasks;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;
using static Oblefen.Tests.LoginTests;

namespace Oblefen.Tests
{
    /// <summary>The title's server choice, terms, check-point mode and account answers, against the server stand-in.</summary>
    public class TitleTests
    {
        [Fact]
        public void ServerPickerChoosesTheServerLoggedInTo()
        {
            Game.Start();
            int port = Game.FreePort();
            using (Proc server = Server(port, @"""C2A_Login"": []"))
            {
                Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
                // Before any choice the picker shows Second server and lists two entries.
                Click(TitleTask.m_TitleWnd.m_SerSelect_IDPW);
                Assert.Equal("Second server", TitleTask.m_TitleWnd.m_ServerName.text);
                Assert.Equal(2, TitleTask.m_TitleWnd.m_ServerList.childCount);
                Click(TitleTask.m_TitleWnd.m_ServerList.Find("Server1").gameObject);
                Assert.Equal("Local server", TitleTask.m_TitleWnd.m_ServerName.text);
                // Server 1 points at this test's server and server 2 at an unused port, so the
                // login can reach only the server that was picked.
                _GAMEDATA_<_CONNECTION_>.GetData(1).wPort = (ushort)port;
                _GAMEDATA_<_CONNECTION_>.GetData(2).wPort = (ushort)Game.FreePort();
                TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
                Click(TitleTask.m_TitleWnd.m_LoginBtn);
                Assert.True(Game.RunUntil(() => server.Output.Contains("recv C2A_Login {uVersion=63, pAccount=\"player-1\"")));
                // The picked index 1 is kept in PlayerPrefs.
                Assert.Equal(1, PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX));
            }
        }

        [Fact]
        public void JapanAsksForTheTermsOnceBeforeTheLogIn()
        {
            GameMainObject.g_Country = "JP";
            // Country JP plus an empty agreement value make the terms window appear on this first
            // login.
            PlayerPrefs.SetString("ESTSAgreement", "");
            try
            {
                int port = Game.FreePort();
                using (Proc server = Server(port, @"""C2A_Login"": []"))
                {
                    Game.Start();
                    LogIn(port);
                    Assert.True(Game.RunUntil(() => Runtime.Find("AgreementWnd") != null));
                    AgreementWnd terms = Runtime.Find("AgreementWnd").GetComponent<AgreementWnd>();
                    Assert.StartsWith("Terms of use", terms.m_Text.text);
                    // No login is sent before the player agrees.
                    Assert.DoesNotContain("C2A_Login", server.Output);
                    Click(terms.m_AgreeBtn);
                    Assert.True(Game.RunUntil(() => server.Output.Contains("recv C2A_Login")));

                    // On the second start the agreement is already stored: splitting the output on
                    // the recv line gives 3 parts for two logins, and no terms window is shown.
                    Game.Start();
                    LogIn(port);
                    Assert.True(Game.RunUntil(() => server.Output.Split("recv C2A_Login").Length == 3));
                    Assert.Null(Runtime.Find("AgreementWnd"));
                }
            }
            finally
            {
                // g_Country is static, so it is set back to TW even if an assert fails.
                GameMainObject.g_Country = "TW";
            }
        }

        [Fact]
        public void CheckPointModeAsksEachServerAndListsItsPlayer()
        {
            Game.Start();
            // Check-point mode is switched on for the running main object after start and before
            // the login.
            GData.gameMainObject.g_bCheckPointMode = true;
            int port1 = Game.FreePort(), port2 = Game.FreePort();
            using (Server(port1, @"""C2A_CheckPoint"": [ { ""class"": ""A2C_CheckPoint"", ""pPlayerName"": ""Ayla"", ""uPoint"": 30 } ]"))
            using (Server(port2, @"""C2A_CheckPoint"": [ { ""class"": ""A2C_CheckPoint"", ""pPlayerName"": ""Bern"", ""uPoint"": 7 } ]"))
            {
                LogIn(port1);
                // Server 2 gets port2 only after LogIn, and Bern in the message shows the second
                // query still reached it.
                _GAMEDATA_<_CONNECTION_>.GetData(2).wPort = (ushort)port2;
                Assert.True(Game.RunUntil(() => Runtime.Find("AlertYesNo") != null));
                // Each server's name, player and points go on their own line inside string 10802.
                Assert.Equal(string.Format(_STRINGDATA_.GetString(10802), "Local server: Ayla (30 pt)\nSecond server: Bern (7 pt)"),
                    Runtime.Find("AlertYesNo").GetComponent<AlertYesNo>().m_Message.text);
                // The account page stays open behind the question.
                Assert.True(TitleTask.m_TitleWnd.m_EnterAccountPage.activeSelf);
            }
        }

        [Fact]
        public void IdLogInAndRegisterShowTheirAnswers()
        {
            Game.Start();
            int port = Game.FreePort();
            using (Proc server = Server(port, @"""C2A_RegisterAccount pAccount=taken"": [ { ""class"": ""A2C_RegisterAccount"", ""result"": 1 } ],
                ""C2A_RegisterAccount"": [ { ""class"": ""A2C_RegisterAccount"", ""result"": 0 } ],
                ""C2A_EnterSecretAccount pAccount=wrong"": [ { ""class"": ""A2C_EnterSecretAccount"", ""pRealAccount"": """" } ],
                ""C2A_EnterSecretAccount"": [ { ""class"": ""A2C_EnterSecretAccount"", ""pRealAccount"": ""player-9"" } ]"))
            {
                PointAt(port);
                TitleWnd title = TitleTask.m_TitleWnd;
                string[] accounts = { "taken", "new-id" };
                // taken matches the filtered key and gets result 1, shown as string 7409; new-id
                // falls through to result 0, shown as string 7408.
                string[] answers = { _STRINGDATA_.GetString(7409), _STRINGDATA_.GetString(7408) };
                for (int i = 0; i < accounts.Length; i++)
                {
                    title.m_AccountInput.text = accounts[i];
                    Click(title.m_RegisterBtn);
                    Assert.True(Game.RunUntil(() => title.m_MessageLabel.text == answers[i]));
                    // Neither answer leaves the account page.
                    Assert.True(title.m_EnterAccountPage.activeSelf);
                }

                title.m_AccountInput.text = "wrong";
                // wrong gets an empty real account back, shown as string 7407, and no C2A_Login
                // may follow the secret-account request.
                Click(title.m_SecretLoginBtn);
                Assert.True(Game.RunUntil(() => title.m_MessageLabel.text == _STRINGDATA_.GetString(7407)));
                Assert.DoesNotContain("C2A_Login {", server.Output.Substring(server.Output.IndexOf("C2A_EnterSecretAccount")));

                title.m_AccountInput.text = "right";
                // Any other account gets player-9 back, and the login then uses player-9 rather
                // than the typed name.
                Click(title.m_SecretLoginBtn);
                Assert.True(Game.RunUntil(() => server.Output.Contains("recv C2A_Login {uVersion=63, pAccount=\"player-9\"")));
            }
        }
    }
}
