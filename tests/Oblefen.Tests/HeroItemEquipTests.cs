/*
 * Drives the game's hero, item and equipment windows the way the player does, against a GameServer
 * process started from the shipped replies. Each test calls LogIn first, either directly or
 * through OpenDrawEquipBuffWnd, because LogIn sets m_Server and Dispose expects it to be set. A
 * test clicks named objects, checks with Asked that the server logged the exact request text, and
 * then waits for the labels or player data that the reply updates. The refusal tests pass a
 * from/to text pair to LogIn, which swaps one reply field, for example cType 0 to 2, so that the
 * server answers with a failure.
 */
using System;
using Oblefen.Tasks;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>Heroes, items and equipment, clicked from the main screen against the shipped replies.</summary>
    public class HeroItemEquipTests : IDisposable
    {
        /// <summary>
        /// The server process for one test, set by LogIn. xUnit creates a new instance of the class
        /// for every test, so this field is never shared between tests.
        /// </summary>
        Proc m_Server;

        /// <summary>Logs in against the shipped replies on a free port, the text from in them turned to to.</summary>
        void LogIn(string from = null, string to = null)
        {
            // A fresh free port for each test keeps one test's server from answering another
            // test's client.
            int port = Game.FreePort();
            // The from/to pair goes to Game.ShippedServer unchanged, so the reply edit belongs
            // only to this test's server.
            m_Server = Game.ShippedServer(port, from, to);
            // The game must be started before LoginTests.LogIn, which waits for the title window,
            // points every connection at the port and clicks the log-in button.
            Game.Start();
            LoginTests.LogIn(port);
            // Waiting for both the main window and bag item 80025 means the tests begin only after
            // the log-in's item data has arrived. 80025 is the item that the effect-injection test
            // sends.
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_ItemDatas.ContainsKey(80025)));
        }

        /// <summary>
        /// Disposes the server that LogIn started. It depends on LogIn having run earlier in the
        /// test.
        /// </summary>
        public void Dispose()
        {
            m_Server.Dispose();
        }

        /// <summary>A click as the player makes it, on the active object of that name or path.</summary>
        static void Click(string path)
        {
            // The frame before the message lets the window settle before the click. The frame
            // after it lets the click's handler run before the test reads any state.
            Runtime.Frame();
            Runtime.Find(path).SendMessage("OnClick");
            Runtime.Frame();
        }

        static string Label(string path)
        {
            // Reads the UILabel text on the object found at the path. The callers compare this
            // text with expected strings, often inside a Game.RunUntil condition.
            return Runtime.Find(path).GetComponent<UILabel>().text;
        }

        /// <summary>The heroes of the main screen's hero list, by id.</summary>
        static string MainHeroList()
        {
            // Lists the child object names of the main screen's hero list, which are the hero ids.
            Transform list = MainScreen.self.m_HeroWnd.m_HeroSelectWnd2.m_HeroList.transform;
            string[] ids = new string[list.childCount];
            for (int i = 0; i < ids.Length; i++) ids[i] = list.GetChild(i).name;
            // Sorting makes the result independent of the list's display order, so four heroes
            // always join as "70001,70002,70003,70004".
            Array.Sort(ids);
            return string.Join(",", ids);
        }

        void Asked(string request)
        {
            // Matches the server's log line "recv " followed by the request and its field values.
            // This checks both that the request was sent and what it carried.
            Assert.True(m_Server.WaitFor("recv " + request));
        }

        /// <summary>
        /// A level-up request for hero 70001, then the window's name label shows level 13 and the
        /// money label shows the amount from the reply.
        /// </summary>
        [Fact]
        public void LevelUpShowsTheHeroAtItsNewLevel()
        {
            LogIn();
            Click("m_HeroLevelUpBtn");
            Click("m_LevelUpBtn");
            Asked("C2M_UpdataLevelUp {lHeroUID=70001}");
            Assert.True(Game.RunUntil(() => Label("HeroLevelUpWnd/m_HeroName") == "Swordsman Lv.13"));
            Assert.Equal("4500", MainScreen.self.m_MoneyLabel.text);
        }

        /// <summary>
        /// Rank-up on hero 70001. Bag item 80001 drops to 2, while the refused-use test shows it as
        /// 3 after log-in.
        /// </summary>
        [Fact]
        public void RankUpShowsTheRaisedHero()
        {
            LogIn();
            Click("m_HeroRankUpBtn");
            Click("m_RankUpBtn");
            Asked("C2M_RankUp {lHeroUID=70001}");
            Assert.True(Game.RunUntil(() => Label("HeroRankUpWnd/m_HeroName") == "Swordsman Lv.1"));
            Assert.Equal(2u, GData.PlayerParams.m_ItemDatas[80001].uNum);
        }

        /// <summary>
        /// The bless path sends C2M_BlessRankUp. Item 80002 drops to 3, while 80001 stays at its
        /// log-in count of 3, which the test name says is the one item that was used.
        /// </summary>
        [Fact]
        public void BlessRankUpTakesTheOneItemItUsed()
        {
            LogIn();
            Click("m_HeroRankUpBtn");
            Click("m_BlessBtn");
            Asked("C2M_BlessRankUp {lHeroUID=70001}");
            Assert.True(Game.RunUntil(() => Label("HeroRankUpWnd/m_HeroName") == "Swordsman Lv.1"));
            Assert.Equal(3u, GData.PlayerParams.m_ItemDatas[80002].uNum);
            Assert.Equal(3u, GData.PlayerParams.m_ItemDatas[80001].uNum);
        }

        /// <summary>
        /// The swapped cType makes the server refuse the rank-up. An alert shows string 1139, and
        /// the hero label keeps the old "Lv.12".
        /// </summary>
        [Fact]
        public void RefusedRankUpShowsItsNote()
        {
            LogIn("\"class\": \"M2C_RankUp\", \"cType\": 0", "\"class\": \"M2C_RankUp\", \"cType\": 2");
            Click("m_HeroRankUpBtn");
            Click("m_RankUpBtn");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(1139), AlertWnd.m_Self.m_Message.text);
            Assert.Equal("Swordsman Lv.12", Label("HeroRankUpWnd/m_HeroName"));
        }

        /// <summary>
        /// Picking hero 70002 in the main list first makes the awakening request carry 70002
        /// instead of the default 70001.
        /// </summary>
        [Fact]
        public void AwakeningRaisesThePickedHero()
        {
            LogIn();
            Click("m_HeroSelectWnd2/m_HeroList/70002");
            Click("m_HeroAwakeningBtn");
            Click("m_AwakeningBtn");
            Asked("C2M_AwakeningRankUp {lHeroUID=70002}");
            Assert.True(Game.RunUntil(() => Label("HeroRankUpAwakeningWnd/m_HeroName") == "Archer Lv.1"));
        }

        /// <summary>
        /// Explode happens in two steps. Picking a hero sends C2M_GetExplodeData and fills the
        /// certain and possible gains. m_ExplodeBtn then sends C2M_Explode, which removes hero
        /// 70003 and sets item 80002 to 111.
        /// </summary>
        [Fact]
        public void ExplodeShowsWhatTheHeroGivesThenBreaksItUp()
        {
            LogIn();
            Click("m_HeroExplodeBtn");
            Click("ExplodeWnd/m_HeroList/70003");
            Asked("C2M_GetExplodeData {lHeroUID=70003}");
            Assert.True(Game.RunUntil(() => Label("ExplodeWnd/m_CertainlyGets") == "Smith stone"));
            Assert.Equal("Skill ball", Label("ExplodeWnd/m_OddsGets"));
            Click("m_ExplodeBtn");
            Asked("C2M_Explode {lHeroUID=70003}");
            Assert.True(Game.RunUntil(() => Label("ExplodeWnd/m_Comment") == "The hero broke up."));
            Assert.Null(GData.PlayerParams.GetHeroDataBylUniqID(70003));
            Assert.Equal(111u, GData.PlayerParams.m_ItemDatas[80002].uNum);
        }

        /// <summary>
        /// Selling hero 70003 leaves two heroes. The count reads "2/30", the sell list has two
        /// entries, and the money label becomes 5600. MainHeroList shows that the main screen's
        /// list was rebuilt without the sold hero.
        /// </summary>
        [Fact]
        public void SellingAHeroListsTheHeroesLeft()
        {
            LogIn();
            Click("m_HeroSellBtn");
            Click("HeroMenuWnd/m_HeroList/70003");
            Click("m_SellBtn");
            Asked("C2M_DeleteHero {lHeroUIDs=[70003]}");
            Assert.True(Game.RunUntil(() => Label("HeroMenuWnd/m_HeroNum") == "2/30"));
            Assert.Equal(2, GeneralWnd<HeroMenuWnd>.m_Self.m_HeroList.transform.childCount);
            Assert.True(Game.RunUntil(() => MainScreen.self.m_MoneyLabel.text == "5600"));
            Assert.Equal("70001,70002", MainHeroList());
        }

        /// <summary>
        /// Both picked heroes go in one C2M_EatHero request. The pot then shows 200/1000
        /// experience, string 4309 formatted with 200, and a single hero left.
        /// </summary>
        [Fact]
        public void EatingTwoHeroesFillsTheMeltingPot()
        {
            LogIn();
            Click("m_MeltingPotBtn");
            Click("HeroMeltingPotWnd/m_HeroList/70002");
            Click("HeroMeltingPotWnd/m_HeroList/70003");
            Click("m_EatBtn");
            Asked("C2M_EatHero {lHeroUIDs=[70002, 70003]}");
            Assert.True(Game.RunUntil(() => Label("HeroMeltingPotWnd/m_Exp") == "200/1000"));
            Assert.Equal(string.Format(_STRINGDATA_.GetString(4309), 200), Label("HeroMeltingPotWnd/m_GetExp"));
            Assert.Single(GData.PlayerParams.m_HeroDatas);
        }

        /// <summary>
        /// Firing sends its own request. The pot reads "1/1000", and the fired hero's entry is gone
        /// from the pot's list.
        /// </summary>
        [Fact]
        public void FiringAHeroTakesItOffTheMeltingPotList()
        {
            LogIn();
            Click("m_MeltingPotBtn");
            Click("HeroMeltingPotWnd/m_HeroList/70003");
            Click("m_FireBtn");
            Asked("C2M_FireHero {lHeroUIDs=[70003]}");
            Assert.True(Game.RunUntil(() => Label("HeroMeltingPotWnd/m_Exp") == "1/1000"));
            Assert.Null(Runtime.Find("HeroMeltingPotWnd/m_HeroList/70003"));
        }

        /// <summary>
        /// Uses one of the three 80001 items. AP shows 50/60, the item's count label goes from 3 to
        /// 2, and the bag count reads 11/30.
        /// </summary>
        [Fact]
        public void UsingAnItemTakesOneAndRestoresAP()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80001");
            Click("m_UseBtn");
            Asked("C2M_UseItem {lUniqID=80001, uUseNum=1}");
            Assert.True(Game.RunUntil(() => MainScreen.self.m_APLabel.text == "50/60"));
            Assert.Equal("2", Label("ItemDataWnd/m_SellNumLabel"));
            Assert.Equal("11/30", Label("ItemMenu/m_ItemNum"));
            Game.KeptLevelAndBag(80001);
        }

        /// <summary>
        /// The swapped cResult refuses the use. String 4918 is shown, and the bag still holds all
        /// three 80001 items.
        /// </summary>
        [Fact]
        public void RefusedItemUseShowsItsNote()
        {
            LogIn("\"class\": \"M2C_UseItem\", \"cResult\": 0", "\"class\": \"M2C_UseItem\", \"cResult\": 4");
            Click("m_ItemBtn");
            Click("80001");
            Click("m_UseBtn");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(4918), AlertWnd.m_Self.m_Message.text);
            Assert.Equal(3u, GData.PlayerParams.m_ItemDatas[80001].uNum);
        }

        /// <summary>
        /// Selling asks a yes/no question first, and the request carries uSellNum=3, so all three
        /// are sold. The money label then reads 5030 and the item's grid entry is removed.
        /// </summary>
        [Fact]
        public void SellingAnItemAfterTheQuestionPaysForIt()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80001");
            Click("m_SellBtn");
            Click("m_YesBtn");
            Asked("C2M_SellItem {lItemUniqueID=80001, uSellNum=3}");
            Assert.True(Game.RunUntil(() => MainScreen.self.m_MoneyLabel.text == "5030"));
            Assert.Equal(_STRINGDATA_.GetString(4913), AlertWnd.m_Self.m_Message.text);
            Assert.Null(Runtime.Find("ItemMenu/m_Grid/80001"));
            Game.KeptLevelAndBag(80001);
        }

        /// <summary>
        /// Injecting sends iInjectionNum=110. The melting pot experience becomes 1000, and item
        /// 80002 is gone from the item grid.
        /// </summary>
        [Fact]
        public void InjectingSmithStonesFillsTheMeltingPot()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80002");
            Click("m_InjectionBtn");
            Click("m_YesBtn");
            Asked("C2M_InjectionItem {lItemUniqueID=80002, iInjectionNum=110}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(4934), AlertWnd.m_Self.m_Message.text);
            Assert.Equal(1000, GData.PlayerParams.m_SelfData.nMeltingPotExp);
            Assert.Null(Runtime.Find("ItemMenu/m_Grid/80002"));
            Game.KeptLevelAndBag(80002);
        }

        /// <summary>
        /// The use-all label reads string 4941 before the click. The request uses all three of box
        /// 80020, after which the box leaves the bag, item 5001 reaches 3 and 80002 reaches 107.
        /// </summary>
        [Fact]
        public void UseAllOpensEveryBoxHeld()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80020");
            Assert.Equal(_STRINGDATA_.GetString(4941), Label("ItemDataWnd/m_AlluseNum"));
            Click("m_AlluseBtn");
            Asked("C2M_UseItem {lUniqID=80020, uUseNum=3}");
            Assert.True(Game.RunUntil(() => !GData.PlayerParams.m_ItemDatas.ContainsKey(80020)));
            Assert.Equal(3u, GData.PlayerParams.GetItemNum(5001));
            Assert.Equal(107u, GData.PlayerParams.m_ItemDatas[80002].uNum);
            Game.KeptLevelAndBag(80002, 80020);
        }

        /// <summary>
        /// The request carries the box id 8001 and the picked item 102. The alert appends the
        /// item's name to string 8706, and the new bag entry 80026 has the item id 102.
        /// </summary>
        [Fact]
        public void AppointItemBoxGivesTheItemPicked()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80022");
            Click("m_UseBtn");
            Click("ItemAppointWnd/m_Grid/102");
            Click("m_ReceiveButton");
            Asked("C2M_UseAppointItemBox {AppointItemBoxID=8001, ChoiceItemID=102, ChoiceItemNum=1}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(8706) + "\nAP potion M", AlertWnd.m_Self.m_Message.text);
            Assert.Equal(102u, GData.PlayerParams.m_ItemDatas[80026].uXID);
        }

        /// <summary>
        /// The picked hero 1003 arrives as hero 70004. The alert formats string 8806 with its name,
        /// and the main list grows to four.
        /// </summary>
        [Fact]
        public void AppointHeroBoxCallsUpTheHeroPicked()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80023");
            Click("m_UseBtn");
            Click("HeroAppointWnd/m_HeroList/1003");
            Click("HeroAppointWnd/m_UseBtn");
            Asked("C2M_UseAppointHeroBox {AppointHeroBoxID=8002, ChoiceHeroID=1003}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(string.Format(_STRINGDATA_.GetString(8806), "Monk"), AlertWnd.m_Self.m_Message.text);
            Assert.Equal(1003u, GData.PlayerParams.GetHeroDataBylUniqID(70004).uXID);
            Assert.Equal("70001,70002,70003,70004", MainHeroList());
        }

        /// <summary>
        /// The choices come from the server's answer to C2M_LoadEquipBuffData, so the test waits
        /// for entry 8004 to exist before clicking it. The receive request then names the ball 8004
        /// and skill data 3.
        /// </summary>
        [Fact]
        public void SkillBallBoxOffersTheServersSkillsAndGivesTheBall()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80024");
            Click("m_UseBtn");
            Asked("C2M_LoadEquipBuffData {lItemUniqueID=80024}");
            Assert.True(Game.RunUntil(() => Runtime.Find("ItemAppointWnd/m_Grid/8004") != null));
            Click("ItemAppointWnd/m_Grid/8004");
            Assert.Equal("Enemy: DEF up 10%, 40% chance for 2 turns", Label("ItemAppointWnd/m_ItemDetail"));
            Click("m_ReceiveButton");
            Asked("C2M_GetSkillBall {uItemID=8003, uGetSkillBallID=8004, uGetSkillDataID=3}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(8706) + "Skill ball", AlertWnd.m_Self.m_Message.text);
        }

        /// <summary>
        /// Melting item 80001 sets the recycling points to 130, removes the item from the grid and
        /// leaves the window's to-recycle list empty.
        /// </summary>
        [Fact]
        public void ItemMeltingPotMeltsTheItemsPicked()
        {
            LogIn();
            Click("m_MeltingPotBtn");
            Click("m_ItemPotBtn");
            Click("ItemMeltingPotWnd/m_Grid/80001");
            Click("m_MeltBtn");
            Asked("C2M_ItemMeltingPot {lItemUniqueIDs=[80001]}");
            Assert.True(Game.RunUntil(() => Label("ItemMeltingPotWnd/m_RecyclingPoint") == "130"));
            Assert.Null(Runtime.Find("ItemMeltingPotWnd/m_Grid/80001"));
            Assert.Empty(GeneralWnd<ItemMeltingPotWnd>.m_Self.m_ToRecycleList);
        }

        /// <summary>The effect window on the main hero's weapon, opened from its equipment.</summary>
        void OpenDrawEquipBuffWnd(string from = null, string to = null)
        {
            // The from/to pair is passed through so a refusal test can open the same window with
            // an edited reply.
            LogIn(from, to);
            Click("m_EquipBtn");
            Click("m_DrawBuffBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<DrawEquipBuffWnd>.m_Self != null));
            // Checking the starting effect "ATK up" gives the later tests a known value, so a
            // changed name proves that the reply was applied.
            Assert.Equal("ATK up", Label("DrawEquipBuffWnd/m_BuffName"));
        }

        /// <summary>
        /// Raising one upgrade item and paying with money sends item 80002 with count 1. The test
        /// expects the upgrade animation flag before the result alert with string 1271, and the
        /// hero's uWReinATK to become 1.
        /// </summary>
        [Fact]
        public void EquipmentUpgradeAnimatesAndShowsItsResult()
        {
            LogIn();
            Click("m_EquipBtn");
            Click("m_UpgradeBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<EquipUpgradeWnd2>.m_Self != null));
            Click("m_PlusBtn");
            Click("m_MoneyBtn");
            Click("m_YesBtn");
            Asked("C2M_SmithEquip2 {lHeroUID=70001, cEquipType=1, lUpgradeItemUIDs=[80002], nUpgradeItemCounts=[1]}");
            Assert.True(Game.RunUntil(() => GeneralWnd<EquipUpgradeWnd2>.m_Self.m_UpgradeAnimEnable));
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(1271), AlertWnd.m_Self.m_Message.text);
            Assert.Equal(1u, GData.PlayerParams.GetHeroDataBylUniqID(70001).uWReinATK);
        }

        /// <summary>
        /// The drawn effect "HP up" is shown as the pending one, and the player's points label
        /// becomes 80.
        /// </summary>
        [Fact]
        public void DrawingAnEffectShowsTheOneDrawn()
        {
            OpenDrawEquipBuffWnd();
            Click("m_DrawBtn");
            Asked("C2M_DrawEquipBuff {cType=1, lHeroUniqueID=70001}");
            Assert.True(Game.RunUntil(() => Label("DrawEquipBuffWnd/m_ConformName") == "HP up"));
            Assert.Equal("80", Label("DrawEquipBuffWnd/m_MyPoints"));
        }

        /// <summary>
        /// Changing the effect replaces the equipment's effect name "ATK up" with "HP up".
        /// </summary>
        [Fact]
        public void ChangingTheEffectShowsTheEquipmentsNewEffect()
        {
            OpenDrawEquipBuffWnd();
            Click("m_ChangeBtn");
            Asked("C2M_ChangeEquipBuff {cType=1, lHeroUniqueID=70001}");
            Assert.True(Game.RunUntil(() => Label("DrawEquipBuffWnd/m_BuffName") == "HP up"));
        }

        /// <summary>
        /// The inject window describes the held effect item before sending. The request carries
        /// item 80025 with cWayToDraw=0, and the alert shows the new effect name.
        /// </summary>
        [Fact]
        public void InjectingAHeldEffectTellsTheEquipmentsNewEffect()
        {
            OpenDrawEquipBuffWnd();
            Click("m_InjectBtn");
            Assert.Equal("Ally: HP up 200, 30% chance for 3 turns", Label("InjectSkillWnd/m_ItemDetail"));
            Click("m_SendOneButton");
            Click("m_YesBtn");
            Asked("C2M_InjectEquipBuff {cType=1, cWayToDraw=0, lHeroUniqueID=70001, lItemUniqueID=80025}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal("HP up", AlertWnd.m_Self.m_Message.text);
        }

        /// <summary>
        /// The extract price comes from the shop products of type 7, so the test waits for special
        /// product 9722 before clicking. Only then can the question show string 9948 formatted with
        /// 30. After the reply, the alert shows string 9949 and the equipment comment becomes
        /// string 4576.
        /// </summary>
        [Fact]
        public void ExtractingAnEffectAsksItsSpecialPriceAndClearsTheEquipment()
        {
            LogIn();
            Click("m_EquipBtn");
            Asked("C2M_GetShopProduct {ProductType=7}");
            Assert.True(Game.RunUntil(() => GData.PlayerParams.GetSpecialProduct(9722) != null));
            Click("m_ExtractBtn");
            Assert.Equal(string.Format(_STRINGDATA_.GetString(9948), 30), Label("AlertYesNo/m_Message"));
            Click("m_YesBtn");
            Asked("C2M_ExtractEquipBuff {cType=1, lUniqueID=70001}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(9949), AlertWnd.m_Self.m_Message.text);
            Assert.Equal(_STRINGDATA_.GetString(4576), Label("EquipWndObj2/m_EquipComment"));
        }

        /// <summary>
        /// The swapped result refuses the draw. String 7622 is shown, and no pending effect name is
        /// filled in.
        /// </summary>
        [Fact]
        public void RefusedEffectDrawShowsItsNote()
        {
            OpenDrawEquipBuffWnd("\"class\": \"M2C_DrawEquipBuff\", \"result\": 0", "\"class\": \"M2C_DrawEquipBuff\", \"result\": 1");
            Click("m_DrawBtn");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(7622), AlertWnd.m_Self.m_Message.text);
            Assert.Equal(string.Empty, Label("DrawEquipBuffWnd/m_ConformName"));
        }
    }
}
