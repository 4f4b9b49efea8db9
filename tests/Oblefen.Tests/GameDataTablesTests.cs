/*
 * Checks the static game-data tables after Game.Start has started GameMainObject, which loads
 * them, together with the helpers that read, fill or combine them: lookups by key, the newest
 * connection, wave fills, tech bonuses, reward strings and equipment attribute sums. The
 * constructor starts the game before each test.
 */
using System.Collections;
using System.Collections.Generic;
using TELRELIN.GameData;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The tables the game reads, as GameMainObject loads them, and their helpers.</summary>
    public class GameDataTablesTests
    {
        public GameDataTablesTests() { Game.Start(); }

        [Fact]
        public void LookupsThroughEachFormTheCallersUse()
        {
            // Each line uses a different lookup form: the single-type table, the keyed generic
            // with a uint key and with a string key, and the table's own static GetData.
            Assert.Equal("127.0.0.1", _GAMEDATA_<_CONNECTION_>.GetData(1).pIP);
            Assert.Equal("Sign-in ticket", _GAMEDATA_<uint, _ITEMDATA_>.GetData(253).pName);
            Assert.Equal(1u, _HERODATA_.GetData(1001).uPicid);
            Assert.Equal(_IAB_.SALE_MODE._DAILY, _GAMEDATA_<string, _IAB_>.GetData("monthly_pass").saleMode);
        }

        [Fact]
        public void NewestConnectionIsTheHighestId()
        {
            List<Hashtable> rows = new List<Hashtable>();
            // Ids are strings, as a parsed row holds them; the newest connection is the highest
            // id, 5, not the last row, 3.
            foreach (string id in new[] { "2", "5", "3" }) rows.Add(new Hashtable { { "id", id } });
            _CONNECTION_.Load(rows);
            Assert.Equal(5u, _CONNECTION_.GetNewsetConnection().id);
        }

        [Fact]
        public void StringById()
        {
            Assert.Equal("Reward: ", _STRINGDATA_.GetString(5110));
            // Id 1 yields an empty string, not an exception.
            Assert.Equal(string.Empty, _STRINGDATA_.GetString(1));
        }

        [Fact]
        public void WaveFillsGiveMapsTheirApAndItemsTheirDropMaps()
        {
            // The fills run twice before checking, so the expected values are the ones after a
            // repeated fill.
            for (int i = 0; i < 2; i++)
            {
                _WAVEDATA_.Fill_MAPDATA_();
                _WAVEDATA_.Fill_ITEMDATA_();
            }
            Assert.Equal(5, _MAPDATA_.GetData(1).nCostAP);
            Assert.Equal(new uint[] { 1, 2 }, _ITEMDATA_.GetData(7001).cDropMap);
            // Item 253 gets an empty drop-map array, not null.
            Assert.Empty(_ITEMDATA_.GetData(253).cDropMap);
        }

        [Fact]
        public void TechBonusSumsByEffectAndMaxLevelsByLine()
        {
            // Four ids go in; bonuses are summed per effect key, and MaxTechLv maps only 101 to 2
            // and 201 to 3, so 102 and 999 add no key of their own.
            Dictionary<uint, float> bonus = _WORKSHOPDATA_.GetTechBonus(new uint[] { 101, 102, 201, 999 });
            Assert.Equal(0.3f, bonus[_TACTICSDATA_.TECH_FIELD_ITEM_INJECTION_EFFECT], 3);
            Assert.Equal(0.05f, bonus[1], 3);
            Assert.Equal(new Dictionary<uint, byte> { { 101, 2 }, { 201, 3 } }, _WORKSHOPDATA_.MaxTechLv);
        }

        [Fact]
        public void AchievementRewardString()
        {
            // The reward parts are joined with single spaces.
            Assert.Equal("Gold x500 Gems x10 Recruit ticket Sign-in ticket", _GAMEDATA_<uint, _ACHIEVEMENT_>.GetData(3).GetRewardString());
        }

        [Fact]
        public void EquipBuffScaleAndAttributeBonus()
        {
            Assert.True(_DRAWEQUIPBUFF_.ScaleMustNoDecimal(1));
            Assert.False(_DRAWEQUIPBUFF_.ScaleMustNoDecimal(3));
            Assert.False(_DRAWEQUIPBUFF_.ScaleMustNoDecimal(99));
            // The nine-argument overload returns an integer attribute and depends on the equipment
            // slot; the six-argument overload returns a float.
            Assert.Equal(67, CalculationsData.GetHeroAttributeWithEquip(1, 1000, 3, 2, 0.02f, 0.05f, 7, 8, 9, _EQUIPDATA_.WEAPON));
            Assert.Equal(108, CalculationsData.GetHeroAttributeWithEquip(2, 1000, 3, 2, 0.02f, 0.05f, 7, 8, 9, _EQUIPDATA_.CLOTH));
            Assert.Equal(0.1f, CalculationsData.GetHeroAttributeWithEquip(0.1f, 2, 0, 0.5f, 0f, 0, _EQUIPDATA_.WEAPON), 3);
        }

        [Fact]
        public void HeroRankPictureAndReportTalkIndex()
        {
            Assert.Equal("rank5_JP", _HERODATA_.GetPicName(5, "JP"));
            // The index is random, so it is drawn twenty times and each draw must lie in 0 to 1;
            // for 99 the result is 0.
            for (int i = 0; i < 20; i++) Assert.InRange(_REPORTTALK_.GetReportTalkRandomIndex(3), 0, 1);
            Assert.Equal(0, _REPORTTALK_.GetReportTalkRandomIndex(99));
        }
    }
}
