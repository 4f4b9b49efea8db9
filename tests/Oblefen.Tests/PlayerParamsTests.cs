/*
 * Exercises FY.PlayerParams, the player store GData exposes, by loading data the way handlers do.
 * It then asks the questions screens ask: item and hero counts against limits, AP recovery over
 * time, resources and level-up, bit flags, server time and the daily gift, and shop, tech, friend
 * and picture lookups. The store is one shared object, so the constructor resets self data and
 * account resources before each test. Items and heroes are keyed by lUniqID: loads replace the
 * whole set, and updates add or overwrite by that key.
 */
using System;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The player's data as the handlers load it into GData.PlayerParams, and the rules the screens ask of it.</summary>
    public class PlayerParamsTests
    {
        readonly FY.PlayerParams m_Params;

        public PlayerParamsTests()
        {
            Game.Start();
            m_Params = GData.PlayerParams;
            // Starting from empty self and resource data keeps extra slots, AP and flags left by
            // an earlier test out of the limits checked here.
            m_Params.LoadSelfData(new PlayerDBData());
            m_Params.SetAccResData(new M2C_AccResData());
        }

        static DB_ITEM_DATA Item(long lUniqID, uint uXID, uint uNum) { return new DB_ITEM_DATA { lUniqID = lUniqID, uXID = uXID, uNum = uNum }; }

        static DB_HERO_DATA Hero(long lUniqID, uint uXID, int nLevel = 1) { return new DB_HERO_DATA { lUniqID = lUniqID, uXID = uXID, nLevel = nLevel }; }

        [Fact]
        public void OneObjectUnderEveryName()
        {
            Assert.Same(GData.PlayerParams, FY.PlayerParams.Instance());
        }

        [Fact]
        public void ItemsAreLoadedUpdatedCountedAndDeleted()
        {
            m_Params.LoadItemData(new[] { Item(1, 101, 5), Item(2, 101, 999), Item(3, 253, 1) });
            // Counts add up across stacks with the same table id: 5 + 999 = 1004. An id with no
            // stack gives 0, and FindItem gives null.
            Assert.Equal(1004u, m_Params.GetItemNum(101));
            Assert.Equal(0u, m_Params.GetItemNum(102));
            Assert.Equal(253u, m_Params.FindItem(253).uXID);
            Assert.Null(m_Params.FindItem(102));

            // An update with a known lUniqID overwrites that stack, so 101 becomes 7 + 999 = 1006;
            // an unknown lUniqID adds a new stack.
            m_Params.UpdateItem(Item(1, 101, 7));
            m_Params.UpdateItem(Item(4, 102, 2));
            Assert.Equal(1006u, m_Params.GetItemNum(101));
            Assert.Equal(2u, m_Params.GetItemNum(102));

            // A count of 0 removes the stack from m_ItemDatas altogether, so FindItem no longer
            // sees it.
            m_Params.UpdateItem(Item(3, 253, 0));
            Assert.False(m_Params.m_ItemDatas.ContainsKey(3));
            Assert.Null(m_Params.FindItem(253));

            // LoadItemData replaces every stack, not just the ones it names, so the earlier 101
            // stacks are gone.
            m_Params.LoadItemData(new[] { Item(9, 103, 1) });
            Assert.Single(m_Params.m_ItemDatas);
            Assert.Equal(0u, m_Params.GetItemNum(101));
        }

        [Fact]
        public void BagLimitIsTheRegionalBasePlusTheExtraSlots()
        {
            // The base bag size depends on the country, 50 for JP and 30 otherwise, and the extra
            // slots from account resources are added on top.
            int nBase = GData.CheckCountry_JP() ? 50 : 30;
            Assert.Equal(nBase, m_Params.GetItemLimit());
            m_Params.SetAccResData(new M2C_AccResData { nItemPlusLimit = 5 });
            Assert.Equal(5, m_Params.GetItemPlusLimit());
            Assert.Equal(nBase + 5, m_Params.GetItemLimit());

            DB_ITEM_DATA[] items = new DB_ITEM_DATA[nBase + 4];
            for (int i = 0; i < items.Length; i++) items[i] = Item(i + 1, 101, 1);
            m_Params.LoadItemData(items);
            // With nBase + 4 stacks and a limit of nBase + 5, the bag is not full. One more fits,
            // since nBase + 5 is not over the limit, but two more do not, since nBase + 6 is.
            Assert.False(m_Params.IsItemFull());
            Assert.False(m_Params.IsItemFull(1));
            Assert.True(m_Params.IsItemFull(2));
            Assert.False(m_Params.CheckItemFullTip());

            // One more stack brings the count level with the limit, which already counts as full
            // and makes CheckItemFullTip return true.
            m_Params.UpdateItem(Item(1000, 102, 1));
            Assert.True(m_Params.IsItemFull());
            Assert.True(m_Params.CheckItemFullTip());
        }

        [Fact]
        public void HeroesAreLoadedUpdatedDeletedAndLimited()
        {
            m_Params.LoadHeroData(new[] { Hero(10, 1001), Hero(11, 1002) });
            // The update overwrites hero 11 with level 9 and adds hero 12, giving three entries in
            // all.
            m_Params.UpdateHeroData(new[] { Hero(11, 1002, 9), Hero(12, 1003) });
            Assert.Equal(3, m_Params.m_HeroDatas.Count);
            Assert.Equal(9, m_Params.GetHeroDataBylUniqID(11).nLevel);

            // Deletion goes by lUniqID, leaving only hero 11.
            m_Params.DeleteHeroData(new long[] { 10, 12 });
            Assert.Null(m_Params.GetHeroDataBylUniqID(10));
            Assert.Single(m_Params.m_HeroDatas);

            // The hero base limit is 100 for JP and 30 otherwise, plus the two extra slots set
            // here.
            int nBase = GData.CheckCountry_JP() ? 100 : 30;
            m_Params.SetAccResData(new M2C_AccResData { nHeroPlusLimit = 2 });
            Assert.Equal(nBase + 2, m_Params.GetHeroLimit());
            DB_HERO_DATA[] heroes = new DB_HERO_DATA[nBase + 1];
            for (int i = 0; i < heroes.Length; i++) heroes[i] = Hero(100 + i, 1001);
            m_Params.LoadHeroData(heroes);
            // nBase + 1 heroes under a limit of nBase + 2 is not full, but adding two would pass
            // it. After one more hero, the count equals the limit and counts as full.
            Assert.False(m_Params.IsHeroFull());
            Assert.True(m_Params.IsHeroFull(2));
            m_Params.UpdateHeroData(new[] { Hero(99, 1001) });
            Assert.True(m_Params.IsHeroFull());
            Assert.True(m_Params.CheckHeroFullTip());
        }

        [Fact]
        public void ApRecoversOnePerFiveMinutesUpToTheLimit()
        {
            long lTime = new DateTime(2026, 3, 1, 8, 0, 0).Ticks;
            m_Params.SetAccResData(new M2C_AccResData { nAP = 10, nAPLimit = 50, lAPTime = lTime });
            Assert.Equal(50, m_Params.GetApLimit());
            // AP gains one for each full five minutes since lAPTime: 14 minutes gives 10 + 2 = 12.
            // Five hours would give 10 + 60, but the result stops at the limit of 50.
            Assert.Equal(10, m_Params.GetAP(lTime, 50));
            Assert.Equal(12, m_Params.GetAP(lTime + 14 * TimeSpan.TicksPerMinute, 50));
            Assert.Equal(50, m_Params.GetAP(lTime + 5 * TimeSpan.TicksPerHour, 50));

            // AP already above the limit is neither raised nor cut back, so 60 stays 60 an hour
            // later.
            m_Params.SetAccResData(new M2C_AccResData { nAP = 60, nAPLimit = 50, lAPTime = lTime });
            Assert.Equal(60, m_Params.GetAP(lTime + TimeSpan.TicksPerHour, 50));
        }

        [Fact]
        public void ResourcesPointsAndLevel()
        {
            m_Params.LoadSelfData(new PlayerDBData { nLevel = 5, nLink = 120, nInteractive = 3 });
            Assert.Equal(3, m_Params.GetInteractive());
            // At the same level the call returns false but still copies link and money; going from
            // 5 to 6 returns true and stores the new level.
            Assert.False(m_Params.SetAccResDataAndReturnIsLvUp(new M2C_AccResData { nLevel = 5, nLink = 130, nMoney = 700 }));
            Assert.Equal(130, m_Params.m_SelfData.nLink);
            Assert.Equal(700, m_Params.m_SelfData.nMoney);
            Assert.True(m_Params.SetAccResDataAndReturnIsLvUp(new M2C_AccResData { nLevel = 6, nMaxMeltingPotExp = 900 }));
            Assert.Equal(6, m_Params.m_SelfData.nLevel);
            Assert.Equal(900, m_Params.GetMaxMelitingPotExp());

            // GetPoints adds the free points to the paid ones, 100 + 20 = 120, while m_SelfData
            // keeps only the 100.
            m_Params.SetPointsData(new M2C_PointsData { nPoints = 100, nFreePoints = 20, nVIPLevel = 3 });
            Assert.Equal(100, m_Params.m_SelfData.nPoints);
            Assert.Equal(120, m_Params.GetPoints());
            Assert.Equal(3, m_Params.GetVIPLevel());
        }

        [Fact]
        public void NewHandAndSystemSwitchFlagsAreBits()
        {
            // Each flag is one bit of lFlag at the position of its enum value, and a flag whose
            // bit is clear reads false.
            m_Params.LoadSelfData(new PlayerDBData { lFlag = (1L << (int)PlayerDBData.NEW_HAND_FLAG._TUTORIAL_END) | (1L << (int)PlayerDBData.NEW_HAND_FLAG.INITED_DRAWCARD) });
            Assert.True(m_Params.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._TUTORIAL_END));
            Assert.True(m_Params.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.INITED_DRAWCARD));
            Assert.False(m_Params.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._Lv2_INTRO));

            // System switches follow the same bit rule on m_lSystemSwitch, which the test writes
            // directly.
            m_Params.m_lSystemSwitch = 1L << (int)A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_PVP_AVAILABLE;
            Assert.True(m_Params.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_PVP_AVAILABLE));
            Assert.False(m_Params.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_POINT_AVAILABLE));
        }

        [Fact]
        public void ServerTimeFollowsTheServerClock()
        {
            DateTime server = new DateTime(2027, 1, 15, 12, 0, 0);
            // Server time keeps running from the value set, so the reading may be up to five
            // seconds past it to allow for the test's own run time.
            m_Params.SetAccResData(new M2C_AccResData { lServerTime = server.Ticks });
            long lDiff = m_Params.GetServerTimeTicks() - server.Ticks;
            Assert.InRange(lDiff, 0, TimeSpan.TicksPerSecond * 5);
            // The daily gift id for the server's month is 1 here, and it must exist in the special
            // item table.
            Assert.Equal(1u, m_Params.GetDailyGiftIDByMonth());
            Assert.NotNull(_GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData(m_Params.GetDailyGiftIDByMonth()));

            // The update copies the count into m_DailyGiftData and also into m_SelfData, where it
            // is stored as a byte along with the gift time.
            m_Params.UpdateDailyGift(new M2C_GetDailyGift { aDailyGiftData = new DB_DAILYGIFT_DATA { lDailyGiftTime = server.Ticks, iDailyGiftCount = 4 } });
            Assert.Equal(4, m_Params.m_DailyGiftData.iDailyGiftCount);
            Assert.Equal((byte)4, m_Params.m_SelfData.cDailyGiftCount);
            Assert.Equal(server.Ticks, m_Params.m_SelfData.lDailyGiftTime);
        }

        [Fact]
        public void ShopPurchasesAndSpecialProducts()
        {
            m_Params.LoadShopData(new[] { new DB_SHOP_ITEM_DATA { uShopProductID = 202, uBuyNum = 2 }, new DB_SHOP_ITEM_DATA { uShopProductID = 212, uBuyNum = 1 } });
            // Shop counts are looked up by product id and are 0 for a product never bought; the
            // hero and bag extension counts follow the purchase counts of products 202 and 212.
            Assert.Equal(2u, m_Params.GetShopItemNum(202));
            Assert.Equal(0u, m_Params.GetShopItemNum(7));
            Assert.Equal(2u, m_Params.GetItemAddHeroLimit());
            Assert.Equal(1u, m_Params.GetItemAddItemLimit());

            // The special product list is cleared first because the shared store may still hold
            // entries; looking up an id not in the list gives null.
            m_Params.m_MySpecialProductData.Clear();
            m_Params.m_MySpecialProductData.Add(new DB_SHOP_ITEM_DATA { uShopProductID = 9013, uShopProductPrice = 30 });
            Assert.Equal(30u, m_Params.GetSpecialProduct(9013).uShopProductPrice);
            Assert.Null(m_Params.GetSpecialProduct(9722));
        }

        [Fact]
        public void LearnedTechsReplaceTheirLineAndAddTheirEffect()
        {
            m_Params.LoadTechData(new[] { new DB_TECH_DATA { uTechID = 101 }, new DB_TECH_DATA { uTechID = 201 } });
            // Tech 101 adds 0.1 to item injection effect. Learning 102 replaces 101 in its line,
            // so the line's highest is 102 and the effect rises to 0.2.
            Assert.Equal(0.1f, m_Params.GetTechAdd(_TACTICSDATA_.TECH_FIELD_ITEM_INJECTION_EFFECT), 3);
            m_Params.AddTechResearch(new DB_TECH_DATA { uTechID = 102 });
            Assert.Equal(102u, m_Params.GetMaxLevelTechID(101));
            Assert.Equal(0.2f, m_Params.GetTechAdd(_TACTICSDATA_.TECH_FIELD_ITEM_INJECTION_EFFECT), 3);

            // The highest tech in 201's line is removed repeatedly until none is left, leaving
            // only 102 in the store.
            for (uint uTechID; (uTechID = m_Params.GetMaxLevelTechID(201)) != 0; ) m_Params.RemoveTech(uTechID);
            Assert.Single(m_Params.m_TechDatas);
        }

        static CLIENT_FRIEND_DATA Friend(long lFAid, FRIEND_STATUS_DEFINE_ status)
        {
            return new CLIENT_FRIEND_DATA { dbFriendData = new DB_FRIEND_DATA { lFAid = lFAid, uStatus = (uint)status } };
        }

        [Fact]
        public void FriendCountsFollowTheirStatus()
        {
            // An unaccepted request counts toward GetUnacceptFriendCount and turns on the menu
            // info hint, while only accepted friends count as pushable.
            m_Params.LoadFriendData(new[] { Friend(1, FRIEND_STATUS_DEFINE_._FRIEND_), Friend(2, FRIEND_STATUS_DEFINE_._UNACCEPT_FRIEND_) });
            Assert.Equal(1, m_Params.GetUnacceptFriendCount());
            Assert.Equal(1, m_Params.GetFriendCanPushCount());
            Assert.True(m_Params.ShowHintForMenuInfoBtn());

            // Accepting the request moves it from unaccepted to pushable and clears the hint.
            m_Params.UpdaFriendData(Friend(2, FRIEND_STATUS_DEFINE_._FRIEND_));
            Assert.Equal(0, m_Params.GetUnacceptFriendCount());
            Assert.Equal(2, m_Params.GetFriendCanPushCount());
            Assert.False(m_Params.ShowHintForMenuInfoBtn());
        }

        [Fact]
        public void HeroPicturesComeFromTheHeroGroup()
        {
            // Picture paths use the hero's group, which is 2 for hero 1002; the awake flag
            // switches to the _awake folder or adds the A suffix.
            Assert.Equal("ResDATA/MERC/2/", m_Params.GetCharaPic(1002, false));
            Assert.Equal("ResDATA/MERC/2_awake/", m_Params.GetCharaPic(1002, true));
            // Boss data picks its picture by the same rule: boss 2 gives the awake folder and boss
            // 1 the plain one.
            Assert.Equal("ResDATA/MERC/2_awake/", m_Params.GetCharaPic(_GAMEDATA_<uint, _ADDENDUMBOSSDATA_>.GetData(2)));
            Assert.Equal("ResDATA/MERC/1/", m_Params.GetCharaPic(_GAMEDATA_<uint, _ADDENDUMBOSSDATA_>.GetData(1)));
            Assert.Equal("ResDATA/MERC/3/", m_Params.GetTalkCharaPic(3, false));
            Assert.Equal("2", m_Params.GetCharaSDPicID(1002, false));
            Assert.Equal("Hero_2", m_Params.GetCharaPath(1002, false));
            Assert.Equal("Hero_2A", m_Params.GetCharaPath(1002, true));

            // IsLogHeroPicID answers true only for the ids loaded here.
            m_Params.LoadLogHeroPicID(new uint[] { 1, 3 });
            Assert.True(m_Params.IsLogHeroPicID(3));
            Assert.False(m_Params.IsLogHeroPicID(2));
        }
    }
}
