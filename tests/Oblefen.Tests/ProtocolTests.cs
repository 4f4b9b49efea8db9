/*
 * Checks that the protocol classes come back unchanged from two round trips: binary, where Pack
 * fills Data and a fresh instance Unpacks it, and text, where ToString output is read back by
 * Parse. Sample builds a message holding a nested structure with a two-entry hero array, and
 * AssertSame compares the fields that can go wrong, such as a negative level and an unsigned id.
 * Other tests cover number arrays, including an empty one and uint.MaxValue, a list of structures,
 * an enum, an empty string, a saved battle string repacked to identical bytes, and the event
 * shop's time window.
 */
using System.Collections.Generic;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Xunit;

namespace Oblefen.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Negative login_id and nLevel values test that signed numbers survive, and two entries
        /// with different ids let AssertSame detect a lost or reordered element.
        /// </summary>
        static A2M_GetTrainingHero Sample()
        {
            A2M_GetTrainingHero sent = new A2M_GetTrainingHero { login_id = -5, bHaveBattleTeam = true };
            sent.myTrainingHero.lAID = 99;
            sent.myTrainingHero.cHeroDatas = new[]
            {
                new DB_HERO_DATA { lUniqID = 1001, uXID = 3, nLevel = -1 },
                new DB_HERO_DATA { lUniqID = 1002, uXID = 4, nLevel = 40 },
            };
            return sent;
        }

        static void AssertSame(A2M_GetTrainingHero sent, A2M_GetTrainingHero got)
        {
            Assert.Equal(sent.login_id, got.login_id);
            Assert.Equal(sent.bHaveBattleTeam, got.bHaveBattleTeam);
            Assert.Equal(sent.myTrainingHero.lAID, got.myTrainingHero.lAID);
            // Only entry 0's level and entry 1's ids are checked, so a swap of the two entries
            // fails on lUniqID 1002 at index 1.
            Assert.Equal(2, got.myTrainingHero.cHeroDatas.Length);
            Assert.Equal(-1, got.myTrainingHero.cHeroDatas[0].nLevel);
            Assert.Equal(1002, got.myTrainingHero.cHeroDatas[1].lUniqID);
            Assert.Equal(4u, got.myTrainingHero.cHeroDatas[1].uXID);
        }

        [Fact]
        public void NestedProtocolsRoundTripThroughPackAndUnpack()
        {
            A2M_GetTrainingHero sent = Sample();
            // Data is read only after Pack, and the receiver is a new instance, so no field can
            // reach it except through the bytes.
            sent.Pack();
            A2M_GetTrainingHero got = new A2M_GetTrainingHero();
            got.Unpack(sent.Data);
            Assert.Equal(ProtocolID.A2M_GetTrainingHero, got.ID);
            // UnpackedIndex equal to Data.Length shows that Unpack read every byte Pack wrote,
            // with none left over.
            Assert.Equal(sent.Data.Length, got.UnpackedIndex);
            AssertSame(sent, got);
        }

        [Fact]
        public void NestedProtocolsRoundTripThroughToStringAndParse()
        {
            A2M_GetTrainingHero sent = Sample();
            A2M_GetTrainingHero got = new A2M_GetTrainingHero();
            Assert.True(got.Parse(sent.ToString()));
            AssertSame(sent, got);
            // Text cut to its first 20 characters must make Parse return false rather than true.
            Assert.False(new A2M_GetTrainingHero().Parse(sent.ToString().Substring(0, 20)));
        }

        [Fact]
        public void NumberArraysRoundTrip()
        {
            // uint.MaxValue checks that the top bit is not read back as a sign, and the
            // zero-length array checks an empty count in both formats.
            TRAINING_CREATE_BATTLE sent = new TRAINING_CREATE_BATTLE { nSeed = -77, uMyTechDataIDs = new uint[] { 1, uint.MaxValue }, uEnemyTechDataIDs = new uint[0] };
            C2M_SetTrainingHero ids = new C2M_SetTrainingHero { myTrainingHeroIDs = new long[] { -2, 5 } };

            TRAINING_CREATE_BATTLE parsed = new TRAINING_CREATE_BATTLE();
            Assert.True(parsed.Parse(sent.ToString()));
            sent.Pack();
            TRAINING_CREATE_BATTLE unpacked = new TRAINING_CREATE_BATTLE();
            unpacked.Unpack(sent.Data);
            // Parse and Unpack must give the same values, so both are checked by the same loop.
            foreach (TRAINING_CREATE_BATTLE got in new[] { parsed, unpacked })
            {
                Assert.Equal(-77, got.nSeed);
                Assert.Equal(new uint[] { 1, uint.MaxValue }, got.uMyTechDataIDs);
                Assert.Empty(got.uEnemyTechDataIDs);
            }
            C2M_SetTrainingHero gotIds = new C2M_SetTrainingHero();
            Assert.True(gotIds.Parse(ids.ToString()));
            Assert.Equal(new long[] { -2, 5 }, gotIds.myTrainingHeroIDs);
        }

        /// <summary>
        /// Generic helper for any ProtocolBase with a parameterless constructor: packs, unpacks
        /// into a new T, and asserts that all bytes were consumed before handing back the copy.
        /// </summary>
        static T RoundTrip<T>(T sent) where T : ProtocolBase, new()
        {
            sent.Pack();
            T got = new T();
            got.Unpack(sent.Data);
            Assert.Equal(sent.Data.Length, got.UnpackedIndex);
            return got;
        }

        [Fact]
        public void EachMessageShapeRoundTripsThroughPackAndUnpack()
        {
            // The account holds a comma and braces and the ticket is empty, so string content and
            // a zero-length string must both come back as they were.
            C2A_Login login = RoundTrip(new C2A_Login { uVersion = 63, pAccount = "player,{1}", pTicket = "", login_id = 9, bReconnect = true });
            Assert.Equal("player,{1}", login.pAccount);
            Assert.Equal("", login.pTicket);
            Assert.Equal(9, login.login_id);
            Assert.True(login.bReconnect);

            DB_GUILD_MEMBER_DATA member = new DB_GUILD_MEMBER_DATA { lAid = 4, iGuildBattleCount = 2 };
            // The same member object is added twice, and each occurrence must come back as its own
            // list entry, giving a count of 2.
            M2C_GetMemberList members = RoundTrip(new M2C_GetMemberList { memberObjs = new List<DB_GUILD_MEMBER_DATA> { member, member } });
            Assert.Equal(2, members.memberObjs.Count);
            Assert.Equal(2, members.memberObjs[1].iGuildBattleCount);

            M2C_DrawCard draw = RoundTrip(new M2C_DrawCard { GetAndSetResult = M2C_DrawCard.RESULT.SEAT_NO_EMPTY, uHeroPicIDs = new uint[] { 8 } });
            Assert.Equal(M2C_DrawCard.RESULT.SEAT_NO_EMPTY, draw.GetAndSetResult);
            Assert.Equal(new uint[] { 8 }, draw.uHeroPicIDs);
        }

        [Fact]
        public void SavedBattleStringParsesAndRepacksForItsHandler()
        {
            M2C_CreateBattle battle = new M2C_CreateBattle { uMapID = 12, fDropRateBonus = 1.5f, nSeed = -3, uTechDataIDs = new uint[] { 7 } };
            battle.RightHeros = new[] { new DB_HERO_DATA { lUniqID = 77, uXID = 2 } };
            battle.FriendData.dbFriendData.lFAid = 31;
            string saved = battle.ToString();

            // As M2C_LoadMainWndData resumes an unfinished battle: Parse, Pack, then the handler's Unpack.
            M2C_CreateBattle battleParam = new M2C_CreateBattle();
            Assert.True(battleParam.Parse(saved));
            battleParam.Pack();
            M2C_CreateBattle recvparam = new M2C_CreateBattle();
            recvparam.Unpack(battleParam.Data);
            Assert.Equal(12u, recvparam.uMapID);
            Assert.Equal(1.5f, recvparam.fDropRateBonus);
            Assert.Equal(77, recvparam.RightHeros[0].lUniqID);
            Assert.Equal(31, recvparam.FriendData.dbFriendData.lFAid);
            // Packing the original and the Parse-then-Pack copy must give identical bytes, so
            // ToString and Parse keep everything that Pack writes.
            battle.Pack();
            Assert.Equal(battle.Data, battleParam.Data);
        }

        [Fact]
        public void EventShopIsOpenInsideItsTimeSpanOnly()
        {
            // The window includes its start and excludes its end: 99 is closed, 100 and 199 are
            // open, and 200 is closed again.
            DB_EVENTSHOPSCHEDULE_DATA shop = new DB_EVENTSHOPSCHEDULE_DATA { lStartTime = 100, lEndTime = 200 };
            Assert.False(shop.IsOpen(99));
            Assert.True(shop.IsOpen(100));
            Assert.True(shop.IsOpen(199));
            Assert.False(shop.IsOpen(200));
        }
    }
}
