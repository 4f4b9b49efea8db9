/*
 * Checks the global settings GData reports after Game.Start and the rules of the non-screen
 * helpers. These cover country and channel, background music, the agreement loader, the battle
 * task's address and the disconnect command. They also cover CalculationsData, ProtoHero and
 * TransData results computed from the loaded tables. Every expected number comes from those
 * tables, so changing the tables changes the expectations here.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using FY.Tasks.Base;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>GData's settings and the rules of the other non-screen classes, on the tables GameMainObject loads.</summary>
    public class NonScreenTypesTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Game.Start runs before every test in this
        /// class.
        /// </summary>
        public NonScreenTypesTests() { Game.Start(); }

        [Fact]
        public void StartSetsUpSoundWebLoaderAndBattleTask()
        {
            Assert.False(GData.CheckCountry_JP());
            Assert.False(GData.CheckCountry_CH());
            Assert.Equal("TW", GData.GetCountryString());
            Assert.Equal(GameMainObject.Channels.NONE, GData.GetChannels());

            GData.soundManager.PlayBgm("02_summon_take01", "ResDATA/BGM", false);
            Assert.Equal("02_summon_take01", GData.soundManager.BgmPlayer.sldata.name);
            // Background music goes to BgmPlayer, not to PlayerList, so the list stays empty.
            Assert.Empty(GData.soundManager.PlayerList);

            Assert.True(WWWResLoader.m_Agreement.isDone);
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", FY.Utility.GetMD5Hash(""));

            C2BTask battle = (C2BTask)GData.GetTask(TaskType.C2BTask);
            // The test reads the stored address back from the task's fields.
            battle.SetData("127.0.0.2", 7200, false);
            Assert.Equal("127.0.0.2", battle.m_pIP);
            Assert.Equal(7200, battle.m_wPort);
        }

        [Fact]
        public void DisconnectCommandClosesTheLinkInsteadOfSending()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port, 3f));
            NetworkTask network = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            Assert.True(Game.RunUntil(() => network.ConnectStatus == ConnectStatus.Connected));
            using (TcpClient server = listener.AcceptTcpClient())
            {
                // A CMD_Disconnect posted as an outgoing message is acted on instead of being
                // written: the status is IDLE at once, and the server's read returns 0, end of
                // stream, with no bytes received.
                GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, new CMD_Disconnect());
                Assert.Equal(ConnectStatus.IDLE, network.ConnectStatus);
                Assert.Equal(0, server.GetStream().Read(new byte[4], 0, 4));
            }
            listener.Stop();
        }

        [Fact]
        public void DrawKindsAndGiftCountdown()
        {
            // Zero and RESCRUIT_NEW both map to the recruit kind, while each other draw constant
            // maps to its own kind.
            Assert.Equal(CalculationsData.RECRUIT_TYPE, CalculationsData.WhatToDraw(0));
            Assert.Equal(CalculationsData.RECRUIT_TYPE, CalculationsData.WhatToDraw(CalculationsData.RESCRUIT_NEW));
            Assert.Equal(CalculationsData.RESIENT_TYPE, CalculationsData.WhatToDraw(CalculationsData.RESIENT_NEW));
            Assert.Equal(CalculationsData.SPECIAL_REC_TYPE, CalculationsData.WhatToDraw(CalculationsData.SPECIAL_RECRUIT));

            DB_DRAWCARD_GIFT_DATA gift = new DB_DRAWCARD_GIFT_DATA { lEndTime = long.MaxValue };
            // With an end time far ahead, 3 gives 7 and 10 gives 10; a gift left at its default
            // end time gives 0.
            Assert.Equal(7, CalculationsData.GetDrawCardGiftNeedTime(gift, 3));
            Assert.Equal(10, CalculationsData.GetDrawCardGiftNeedTime(gift, 10));
            Assert.Equal(0, CalculationsData.GetDrawCardGiftNeedTime(new DB_DRAWCARD_GIFT_DATA(), 3));
        }

        [Fact]
        public void CombineOddsFollowTheHeroAndItsValue()
        {
            // Recipe 1 with false, 2 and 0 gives 100. For recipe 3 with the flag set and value
            // 500, a count of 2 gives 0 and a count of 1 gives 50. With the flag clear and count
            // 2, value 300 gives 60 and 999 gives 100.
            Assert.Equal(100, CalculationsData.GetCombineOdds(_COMBINEDATA_.GetData(1), false, 2, 0));
            _COMBINEDATA_ recipe = _COMBINEDATA_.GetData(3);
            Assert.Equal(0, CalculationsData.GetCombineOdds(recipe, true, 2, 500));
            Assert.Equal(50, CalculationsData.GetCombineOdds(recipe, true, 1, 500));
            Assert.Equal(60, CalculationsData.GetCombineOdds(recipe, false, 2, 300));
            Assert.Equal(100, CalculationsData.GetCombineOdds(recipe, false, 2, 999));
        }

        [Fact]
        public void SmithPriceAndOddsFromTheMaterials()
        {
            DB_HERO_DATA hero = new DB_HERO_DATA { uXID = 1001, uWeapon = 1, uArmor = 2, uWReinATK = 2, uWReinCRIT = 1 };
            Dictionary<DB_ITEM_DATA, int> items = new Dictionary<DB_ITEM_DATA, int> { { new DB_ITEM_DATA { uXID = 7001 }, 5 } };
            int nPrice, nLevel;
            float fOdds;
            List<_EQUIPDATA_.EffectType> extra;
            // Results come back through out parameters: with weapon 1, five units of item 7001 and
            // the hero's weapon reinforcements, the test expects price 100, odds 0.1, level 4 and
            // no extra effects.
            Assert.True(CalculationsData.SmithEquip((byte)CEquipType.Weapon, hero, items, out nPrice, out fOdds, out nLevel, out extra));
            Assert.Equal(100, nPrice);
            Assert.Equal(0.1f, fOdds);
            Assert.Equal(4, nLevel);
            Assert.Empty(extra);

            // The armor slot with no armor reinforcements gives lower odds and level 1.
            Assert.True(CalculationsData.SmithEquip((byte)CEquipType.Armor, hero, items, out nPrice, out fOdds, out nLevel, out extra));
            Assert.Equal(0.05f, fOdds);
            Assert.Equal(1, nLevel);

            // With no weapon on the hero, smithing the weapon slot returns false.
            hero.uWeapon = 0;
            Assert.False(CalculationsData.SmithEquip((byte)CEquipType.Weapon, hero, items, out nPrice, out fOdds, out nLevel, out extra));
        }

        [Fact]
        public void HeroValuesWithLevelAndEquipment()
        {
            // A ProtoHero built from an id and a level takes its base values from the XML and
            // group tables; hero 1001 at level 3 has 330 attack, 220 defence, 1650 HP and 0.11
            // crit.
            ProtoHero bare = new ProtoHero(1001, 3);
            Assert.Equal("Swordsman", bare.XmlData.pName);
            Assert.Equal(1u, bare.GroupData.id);
            Assert.Equal(330, bare.nAtkWithLevel);
            Assert.Equal(220, bare.nDefWithLevel);
            Assert.Equal(1650, bare.nHPMaxWithLevel);
            Assert.Equal(0.11f, bare.fCritWithLevel, 5);
            Assert.False(bare.bAwakeSet);

            ProtoHero worn = new ProtoHero(new DB_HERO_DATA { uXID = 1001, nLevel = 3, uWeapon = 1, uArmor = 2, uWReinATK = 2, uAReinHP = 1 });
            // Equipped totals are written as the level value plus the equipment and reinforcement
            // bonuses, so the base figures above stay visible in the sums.
            Assert.Equal(330 + 13 + 120, worn.nATK);
            Assert.Equal(220 + 80, worn.nDEF);
            Assert.Equal(1650 + 49 + 300, worn.nHPMax);

            ProtoHero awake = new ProtoHero(1002, 1);
            Assert.True(awake.bAwakeSet);
            Assert.True(awake.bAwakeSDSet);
            // An id absent from the tables still yields a ProtoHero, with null XmlData.
            Assert.Null(new ProtoHero(9999, 1).XmlData);
        }

        [Fact]
        public void BuffTipTellsTargetAmountChanceAndTurns()
        {
            _BUFFDATA_ rate = new _BUFFDATA_ { cBuffType = 3, fBuffScale = 0.1f, nBuffDur = 2 };
            // The percentage comes from fBuffScale and the chance from the float argument. The
            // bracketed 50 matches 10% of the 500 argument and is left out when those values are
            // not passed.
            Assert.Equal("Ally: DEF up 10% (50), 30% chance for 2 turns", TransData.GetSkill_BuffTip(rate, 0.3f, "Ally", 400, 500, 900, string.Empty));
            Assert.Equal("Ally: DEF up 10%, 30% chance for 2 turns", TransData.GetSkill_BuffTip(rate, 0.3f, "Ally"));
            _BUFFDATA_ add = new _BUFFDATA_ { cBuffType = 1, fBuffAdd = 100f, nBuffDur = 3 };
            // With fBuffAdd the amount is shown flat, the trailing string is appended, and zero
            // values leave out the bracket.
            Assert.Equal("Enemy: ATK up 100, 50% chance for 3 turns!", TransData.GetSkill_BuffTip(add, 0.5f, "Enemy", 0, 0, 0, "!"));
        }
    }
}
