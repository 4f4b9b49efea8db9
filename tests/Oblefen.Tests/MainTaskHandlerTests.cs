using System;
using System.Collections.Generic;
using System.IO;
using FY.Tasks.Base;
using Oblefen.Tasks;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>A server message for each file of the main task reaches its handler through the table.</summary>
    public class MainTaskHandlerTests
    {
        /// <summary>The text of the note on screen.</summary>
        static string Note
        {
            get
            {
                Assert.True(AlertWnd.m_Self != null);
                return AlertWnd.m_Self.m_Message.text;
            }
        }

        /// <summary>Per file of MainTask: a message one of its handlers reads, and that handler's effect.</summary>
        static readonly Dictionary<string, Tuple<ProtocolBase, Action>> Cases = new Dictionary<string, Tuple<ProtocolBase, Action>>
        {
            // M2C_AccResData: the player's money, shown on the main screen.
            { "MainTask.cs", Case(new M2C_AccResData { nMoney = 1234 }, () =>
                {
                    Assert.Equal(1234, GData.PlayerParams.m_SelfData.nMoney);
                    Assert.Equal("1234", MainScreen.self.m_MoneyLabel.text);
                }) },
            // M2C_ChangeSpecialName, result 1: string 3812.
            { "MainTask.GuildBossAndPrincess.cs", Case(new M2C_ChangeSpecialName { result = 1 }, () => Assert.Equal("Not enough affection.", Note)) },
            // M2C_EnablePlayMoneyTree, enabled: the wish tree window opens.
            { "MainTask.MailGuildAndHeroUpgrade.cs", Case(new M2C_EnablePlayMoneyTree { bEnable = true }, () => Assert.True(GeneralWnd<GuildMoneyTreeWnd>.m_Self != null)) },
            // M2C_GetBossFightData, result 1: string 4312.
            { "MainTask.BossFightImmediateAndHitWall.cs", Case(new M2C_GetBossFightData { cResult = 1 }, () => Assert.Equal("Not available now.", Note)) },
            // M2C_AwakeningRankUp, hero level too low: string 1509.
            { "MainTask.BattlesAndPointCollection.cs", Case(new M2C_AwakeningRankUp { cResult = (byte)M2C_AwakeningRankUp.ResultType.FAIL_HERO_LEVEL_NOT_ENOUGH },
                () => Assert.Equal("The hero's level is too low.", Note)) },
            // M2C_GetLinkBox: the new link points are stored and string 5224 tells how many were got.
            { "MainTask.BattleResultsAndFriends.cs", Case(new M2C_GetLinkBox { nTotalGet = 30, aAccResData = new M2C_AccResData { nLink = 130 } }, () =>
                {
                    Assert.Equal(130, GData.PlayerParams.m_SelfData.nLink);
                    Assert.Equal("Got 30 link points.", Note);
                }) },
            // M2C_ChangeMainHero, hero not found: string 1409.
            { "MainTask.ItemsAndFriends.cs", Case(new M2C_ChangeMainHero { GetAndSetResult = M2C_ChangeMainHero.RESULT.ERROR_HERO_NOT_FOUND },
                () => Assert.Equal("This hero cannot be chosen.", Note)) },
            // M2C_BuyPvPBattleCount, result 1: string 8235.
            { "MainTask.QuestsAdventureAndPvP.cs", Case(new M2C_BuyPvPBattleCount { result = 1 }, () => Assert.Equal("Not enough gems.", Note)) },
            // M2C_GetEventShopSchedule: the event shop's schedule is stored.
            { "MainTask.DataLoadsEquipAndPeachTree.cs", Case(new M2C_GetEventShopSchedule { eventShopData = new DB_EVENTSHOPSCHEDULE_DATA { lID = 9, uCoinItem = 2001 } }, () =>
                {
                    Assert.Equal(9, GData.PlayerParams.m_EventShopSchedule.lID);
                    Assert.Equal(2001u, GData.PlayerParams.m_EventShopSchedule.uCoinItem);
                }) },
            // M2C_GetCasinoGamblerData, result 0: the casino window opens.
            { "MainTask.ShopCasinoAndReconnect.cs", Case(new M2C_GetCasinoGamblerData { cResult = 0 }, () => Assert.True(GeneralWnd<CasinoWnd>.m_Self != null)) },
        };

        static Tuple<ProtocolBase, Action> Case(ProtocolBase message, Action check) { return Tuple.Create(message, check); }

        /// <summary>The message as it comes off the link: framed, read back, handed to the main task.</summary>
        static void Arrive(ProtocolBase message)
        {
            MemoryStream link = new MemoryStream();
            NetworkTask.WritePacket(link, message);
            link.Position = 0;
            ((MainTask)GData.GetTask(TaskType.MainTask)).HandleProtocol(NetworkTask.ReadPacket(link));
        }

        [Theory]
        [InlineData("MainTask.cs")]
        [InlineData("MainTask.GuildBossAndPrincess.cs")]
        [InlineData("MainTask.MailGuildAndHeroUpgrade.cs")]
        [InlineData("MainTask.BossFightImmediateAndHitWall.cs")]
        [InlineData("MainTask.BattlesAndPointCollection.cs")]
        [InlineData("MainTask.BattleResultsAndFriends.cs")]
        [InlineData("MainTask.ItemsAndFriends.cs")]
        [InlineData("MainTask.QuestsAdventureAndPvP.cs")]
        [InlineData("MainTask.DataLoadsEquipAndPeachTree.cs")]
        [InlineData("MainTask.ShopCasinoAndReconnect.cs")]
        public void ServerMessageReachesItsHandlerThroughTheTable(string file)
        {
            Game.Start();
            GData.AddTask(new MainTask(50, false));
            Assert.True(MainScreen.self != null);

            Arrive(Cases[file].Item1);

            Cases[file].Item2();
        }
    }
}
