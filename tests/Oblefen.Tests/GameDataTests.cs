/*
 * Reads tables loaded by Game.Start and checks how rows become lists, arrays and lookups,
 * including the cases with no options, no paired skills, or a name with no picture.
 */
using TELRELIN.GameData;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The tables as GameMainObject loads them from Resources/GameData.</summary>
    public class GameDataTests
    {
        public GameDataTests() { Game.Start(); }

        [Fact]
        public void QuestLoadListsOpenQuestsByType()
        {
            // QuestTypeList is indexed by the quest type cast to byte and holds quest ids.
            Assert.Equal(new uint[] { 1, 2 }, _QUESTDATA_.QuestTypeList[(byte)_QUESTDATA_.QuestType.MAIN]);
            Assert.Equal(new uint[] { 3 }, _QUESTDATA_.QuestTypeList[(byte)_QUESTDATA_.QuestType.SUB]);
            _QUESTDATA_ quest = _GAMEDATA_<uint, _QUESTDATA_>.GetData(2);
            Assert.Equal("Second march", quest.pName);
            // A zero entry stays in uItems as part of the array.
            Assert.Equal(new uint[] { 102, 103, 0 }, quest.uItems);
        }

        [Fact]
        public void TalkOptionsAndNextIds()
        {
            _MAINTALKDATA_ ask = _GAMEDATA_<uint, _MAINTALKDATA_>.GetData(1);
            Assert.Equal(new[] { "Yes", "No" }, ask.Option);
            Assert.Equal(new uint[] { 2, 3 }, ask.uNext);
            _MAINTALKDATA_ line = _GAMEDATA_<uint, _MAINTALKDATA_>.GetData(2);
            // A line with no options gives empty arrays, not null, for both fields.
            Assert.Empty(line.Option);
            Assert.Empty(line.uNext);
        }

        [Fact]
        public void HeroGroupCombinedSkills()
        {
            _HEROGROUPDATA_ hero = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(1);
            // Pics {2, 3} pair with skills {501, 502}, so 3 gives 502 and 9, which is not in pics,
            // gives 0.
            Assert.Equal(502u, hero.GetHGSkill(3));
            Assert.Equal(0u, hero.GetHGSkill(9));
            Assert.True(hero.GetHGSkills(out uint[] pics, out uint[] skills));
            Assert.Equal(new uint[] { 2, 3 }, pics);
            Assert.Equal(new uint[] { 501, 502 }, skills);
            Assert.Equal(new[] { 10, 20, 30, 40 }, hero.sATouchArea);

            _HEROGROUPDATA_ alone = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(3);
            Assert.Equal(0u, alone.GetHGSkill(1));
            // Group 3 has no pairs, so GetHGSkills returns false and GetHGSkill gives 0.
            Assert.False(alone.GetHGSkills(out pics, out skills));
            Assert.Equal(3u, alone.uSDPicID);
        }

        [Fact]
        public void SpecialNamePictures()
        {
            Assert.Equal("Dragon_1", _SPECIALNAMEDATA_.getPicName(_GAMEDATA_<uint, _SPECIALNAMEDATA_>.GetData(4).id));
            // An id with no picture gives an empty string.
            Assert.Equal(string.Empty, _SPECIALNAMEDATA_.getPicName(14));
        }
    }
}
