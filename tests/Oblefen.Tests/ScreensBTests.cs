/*
 * Checks the hero rank-up and break-up windows, the bag, the number picker, the draw animation and
 * the count badges against data loaded into GData.PlayerParams. Each test starts a fresh game and
 * clears NetworkTask.m_C2M_BackupList. Requests a window sends are then read through Posted, which
 * expects exactly one of the requested type.
 */
using System.Linq;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>The hero, item, draw and shop-count screens, on the player's data.</summary>
    public class ScreensBTests
    {
        public ScreensBTests()
        {
            Game.Start();
            NetworkTask.m_C2M_BackupList.Clear();
        }

        /// <summary>
        /// Single throws when there is no request of that type or more than one, so a duplicate
        /// post also fails the test. Requests of other types are ignored.
        /// </summary>
        static T Posted<T>() where T : ProtocolBase { return NetworkTask.m_C2M_BackupList.OfType<T>().Single(); }

        [Fact]
        public void RankUpAndBreakUpShowTheHeroAndItsItems()
        {
            DB_HERO_DATA hero = new DB_HERO_DATA { lUniqID = 5, uXID = 1001, nLevel = 12 };
            HeroRankUpWnd rankUp = GeneralWnd<HeroRankUpWnd>.Create("HeroRankUpWnd", "ResGUI/HeroRankUpWnd/");
            rankUp.AfterM2C_RankUp(hero);
            // The name label joins the template's name with the hero's level.
            Assert.Equal("Swordsman Lv.12", rankUp.m_HeroName.text);
            Assert.Equal("rank5_TW", rankUp.m_HeroRank.spriteName);
            // The window is expected to keep the very object it was given, not an equal one.
            Assert.Same(hero, rankUp.m_RankUpHeroDBData);

            ExplodeWnd explode = GeneralWnd<ExplodeWnd>.Create("ExplodeWnd", "ResGUI/ExplodeWnd/");
            explode.SetExplodeHero(hero);
            explode.SetExplodeData(new uint[] { 101 }, new uint[] { 102, 103 });
            Assert.Equal("AP potion S", explode.m_CertainlyGets.text);
            // The odds items are joined with newlines in the order they were given.
            Assert.Equal("AP potion M\nAP potion L", explode.m_OddsGets.text);
            // Passing a null hero hides the hero part and clears the odds text left by the
            // previous call.
            explode.SetExplodeHero(null);
            Assert.False(explode.m_HeroObj.activeSelf);
            Assert.Equal(string.Empty, explode.m_OddsGets.text);
        }

        [Fact]
        public void TheBagListsItsItemsAndItsSlotButtonBuysTheSpecialProduct()
        {
            // There are two stacks, four of item 101 and one of item 253. The count label
            // therefore reads 2 stacks over the bag limit, and the grid shows each stack's count
            // in load order.
            GData.PlayerParams.LoadItemData(new[] { new DB_ITEM_DATA { lUniqID = 1, uXID = 101, uNum = 4 }, new DB_ITEM_DATA { lUniqID = 2, uXID = 253, uNum = 1 } });
            GData.PlayerParams.m_MySpecialProductData.Add(new DB_SHOP_ITEM_DATA { uShopProductID = 212, uShopProductLimit = 5, uShopProductPrice = 30, pShopProductName = "Bag room" });
            ItemMenu bag = GeneralWnd<ItemMenu>.Create("ItemMenu", "ResGUI/ItemMenu/");
            Runtime.Frame();
            Assert.Equal("2/" + GData.PlayerParams.GetItemLimit(), bag.m_ItemNum.text);
            Assert.Equal(new[] { "4", "1" }, bag.m_Grid.transform.Cast<Transform>().Select(t => t.GetComponent<ItemObj>().m_Num.text));

            // The slot button asks to buy the special product added above, quoting its name and
            // its price of 30.
            bag.m_AddItemSlotBtn.SendMessage("OnClick");
            Runtime.Frame();
            AlertYesNo ask = Runtime.Find("AlertYesNo").GetComponent<AlertYesNo>();
            Assert.Equal("Buy Bag room for 30 Gems?", ask.m_Message.text);
            ask.m_YesBtn.SendMessage("OnClick");
            C2M_BuyShopItem buy = Posted<C2M_BuyShopItem>();
            // Yes posts a single buy of product 212, count 1, with currency code 7.
            Assert.Equal(new uint[] { 212, 1, 7 }, new uint[] { buy.uShopID, buy.uCount, buy.cCurrency });
        }

        [Fact]
        public void TheNumberPickerBuysNoMoreThanTheLimitLeaves()
        {
            // The shop already records one purchase of product 9, so against a limit of 3 only 2
            // more can be bought.
            GData.PlayerParams.LoadShopData(new[] { new DB_SHOP_ITEM_DATA { uShopProductID = 9, uBuyNum = 1 } });
            GData.PlayerParams.m_SelfData.nCharms = 40;
            SelectNumWnd wnd = SelectNumWnd.Create(GData.m_MainPanel.transform, Vector3.zero);
            // The 2 passed here is the currency code that the buy request is expected to carry.
            wnd.SetData(new DB_SHOP_ITEM_DATA { uShopProductID = 9, uShopProductLimit = 3, uShopProductPrice = 20 }, 2, 0);
            wnd.PlayAnim(true);
            Runtime.Frame();
            // Five plus clicks stop at 2, and the price shows 2 × 20 = 40, which the 40 charms set
            // above can cover.
            for (int i = 0; i < 5; i++) wnd.m_PlusBtn.SendMessage("OnClick");
            Assert.Equal("2", wnd.m_Num.text);
            Assert.Equal("40", wnd.m_Price.text);
            wnd.m_BuyBtn.SendMessage("OnClick");
            C2M_BuyShopItem buy = Posted<C2M_BuyShopItem>();
            Assert.Equal(new uint[] { 9, 2, 2 }, new uint[] { buy.uShopID, buy.uCount, buy.cCurrency });
        }

        [Fact]
        public void TheDrawShowsEachHeroThenClosesAndTellsItsWindow()
        {
            int closed = 0;
            // Each Next click shows the next hero drawn. The click after the last one destroys the
            // animation, clears self and runs the callback exactly once.
            DrawCardAnim anim = DrawCardAnim.Create(GData.m_MainPanel.transform, Vector3.zero,
                new[] { new DB_HERO_DATA { uXID = 1002, nLevel = 1 }, new DB_HERO_DATA { uXID = 1003, nLevel = 1 } }, () => closed++);
            Assert.Same(anim, DrawCardAnim.self);
            Assert.Equal("Archer Lv.1", anim.m_HeroName.text);
            anim.m_NextBtn.SendMessage("OnClick");
            Assert.Equal("Monk Lv.1", anim.m_HeroName.text);
            anim.m_NextBtn.SendMessage("OnClick");
            Assert.True(anim == null);
            Assert.Null(DrawCardAnim.self);
            Assert.Equal(1, closed);
        }

        [Fact]
        public void BadgesShowTheLastCountOfTheirType()
        {
            // This count is given before any badge exists, yet it still shows once the badge is
            // loaded, activated and one frame has run.
            CountObj.ShowCountObj(CountObj.CountType.FACTORY, 3);
            CountObj badge = GData.dataLoadManager.LoadObject("CountObj", "ResGUI/").GetComponent<CountObj>();
            badge.m_Type = CountObj.CountType.FACTORY;
            badge.transform.parent = GData.m_MainPanel.transform;
            NGUITools.SetActive(badge.gameObject, true);
            Runtime.Frame();
            Assert.Equal("3", badge.m_Count.text);
            // A negative count keeps the badge visible with an empty number, while a count of zero
            // hides it.
            CountObj.ShowCountObj(CountObj.CountType.FACTORY, -2);
            Assert.True(badge.m_Badge.activeSelf);
            Assert.Equal(string.Empty, badge.m_Count.text);
            CountObj.ShowCountObj(CountObj.CountType.FACTORY, 0);
            Assert.False(badge.m_Badge.activeSelf);
        }
    }
}
