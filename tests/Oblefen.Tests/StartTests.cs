/*
 * Checks start-up in two ways. A separate player run must dump its object tree and exit with code
 * 0. An in-process Game.Start must leave GData with the main object, a MainPanel, an idle network
 * task and a loader that finds the title background.
 */
using FY.Tasks.Base;
using TELRELIN.NetworkTasks;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    public class StartTests
    {
        [Fact]
        public void PlayerStartsTheGameDumpsTheTreeAndQuits()
        {
            using (Proc player = new Proc("Player", "", "wait 0.1\ndump\nquit\n"))
            {
                Assert.True(player.WaitForExit());
                Assert.Equal(0, player.ExitCode);
                // In the dump each child is indented two spaces under its parent.
                Assert.StartsWith("GameMainObject\nMainPanel\n  BG\n  TitleWnd\n", player.Output);
                Assert.Contains("m_LoginBtn", player.Output);
            }
        }

        [Fact]
        public void GameMainObjectSetsUpGDataAndAddsTheNetworkTask()
        {
            Game.Start();
            Assert.NotNull(GData.gameMainObject);
            Assert.Equal("MainPanel", GData.m_MainPanel.name);
            NetworkTask network = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            Assert.Equal(ConnectStatus.IDLE, network.ConnectStatus);
            Assert.Equal("BG", GData.dataLoadManager.LoadObject("BG", "ResGUI/TitleWnd/").name);
        }
    }
}
