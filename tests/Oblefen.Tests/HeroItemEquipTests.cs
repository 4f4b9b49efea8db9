using System;
using System.IO;
using Oblefen.Tasks;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>Heroes, items and equipment, clicked from the main screen against the shipped replies.</summary>
    public class HeroItemEquipTests : IDisposable
    {
        Proc m_Server;

        /// <summary>Logs in against the shipped replies, the text from in them turned to to.</summary>
        void LogIn(string from = null, string to = null)
        {
            string replies = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json"));
            string file = Path.Combine(Path.GetTempPath(), "replies-14.json");
            File.WriteAllText(file, from == null ? replies : replies.Replace(from, to));
            m_Server = new Proc("GameServer", "7100 " + file);
            Assert.True(m_Server.WaitFor("listening"));
            Game.Start();
            _GAMEDATA_<_CONNECTION_>.GetData(1).wPort = 7100;
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            Click("m_LoginBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_ItemDatas.Count == 7));
        }

        public void Dispose()
        {
            m_Server.Dispose();
        }

        /// <summary>A click as the player makes it, on the active object of that name or path.</summary>
        static void Click(string path)
        {
            Runtime.Frame();
            Runtime.Find(path).SendMessage("OnClick");
            Runtime.Frame();
        }

        static string Label(string path)
        {
            return Runtime.Find(path).GetComponent<UILabel>().text;
        }

        void Asked(string request)
        {
            Assert.True(m_Server.WaitFor("recv " + request));
        }

        [Fact]
        public void LevelUpShowsTheHeroAtItsNewLevel()
        {
            LogIn();
            Click("m_HeroLevelUpBtn");
            Click("m_LevelUpBtn");
            Asked("C2M_UpdataLevelUp {lHeroUID=70001}");
            Assert.True(Game.RunUntil(() => Label("HeroLevelUpWnd/m_HeroName") == "Swordsman Lv.13"));
            Assert.Equal(4500, GData.PlayerParams.m_SelfData.nMoney);
        }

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

        [Fact]
        public void BlessRankUpTakesTheOneItemItUsed()
        {
            LogIn();
            Click("m_HeroRankUpBtn");
            Click("m_BlessBtn");
            Asked("C2M_BlessRankUp {lHeroUID=70001}");
            Assert.True(Game.RunUntil(() => Label("HeroRankUpWnd/m_HeroName") == "Swordsman Lv.1"));
            Assert.Equal(3u, GData.PlayerParams.m_ItemDatas[80003].uNum);
            Assert.Equal(3u, GData.PlayerParams.m_ItemDatas[80001].uNum);
        }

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

        [Fact]
        public void AwakeningRaisesThePickedHero()
        {
            LogIn();
            Click("m_HeroList/70002");
            Click("m_HeroAwakeningBtn");
            Click("m_AwakeningBtn");
            Asked("C2M_AwakeningRankUp {lHeroUID=70002}");
            Assert.True(Game.RunUntil(() => Label("HeroRankUpAwakeningWnd/m_HeroName") == "Archer Lv.1"));
        }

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
            Assert.Equal(6u, GData.PlayerParams.m_ItemDatas[80003].uNum);
        }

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
            Assert.Equal("5600", MainScreen.self.m_MoneyLabel.text);
        }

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
            Assert.Equal("2/30", Label("ItemMenu/m_ItemNum"));
        }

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
        }

        [Fact]
        public void UseAllOpensEveryBoxHeld()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80002");
            Assert.Equal(_STRINGDATA_.GetString(4941), Label("ItemDataWnd/m_AlluseNum"));
            Click("m_AlluseBtn");
            Asked("C2M_UseItem {lUniqID=80002, uUseNum=3}");
            Assert.True(Game.RunUntil(() => !GData.PlayerParams.m_ItemDatas.ContainsKey(80002)));
        }

        [Fact]
        public void AppointItemBoxGivesTheItemPicked()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80004");
            Click("m_UseBtn");
            Click("ItemAppointWnd/m_Grid/102");
            Click("m_ReceiveButton");
            Asked("C2M_UseAppointItemBox {AppointItemBoxID=8001, ChoiceItemID=102, ChoiceItemNum=1}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(8706) + "\nAP potion M", AlertWnd.m_Self.m_Message.text);
            Assert.Equal(102u, GData.PlayerParams.m_ItemDatas[80008].uXID);
        }

        [Fact]
        public void AppointHeroBoxCallsUpTheHeroPicked()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80005");
            Click("m_UseBtn");
            Click("HeroAppointWnd/m_HeroList/1003");
            Click("HeroAppointWnd/m_UseBtn");
            Asked("C2M_UseAppointHeroBox {AppointHeroBoxID=8002, ChoiceHeroID=1003}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(string.Format(_STRINGDATA_.GetString(8806), "Monk"), AlertWnd.m_Self.m_Message.text);
            Assert.Equal(1003u, GData.PlayerParams.GetHeroDataBylUniqID(70004).uXID);
        }

        [Fact]
        public void SkillBallBoxOffersTheServersSkillsAndGivesTheBall()
        {
            LogIn();
            Click("m_ItemBtn");
            Click("80006");
            Click("m_UseBtn");
            Asked("C2M_LoadEquipBuffData {lItemUniqueID=80006}");
            Assert.True(Game.RunUntil(() => Runtime.Find("ItemAppointWnd/m_Grid/8004") != null));
            Click("ItemAppointWnd/m_Grid/8004");
            Assert.Equal("Enemy: DEF up 10%, 40% chance for 2 turns", Label("ItemAppointWnd/m_ItemDetail"));
            Click("m_ReceiveButton");
            Asked("C2M_GetSkillBall {uItemID=8003, uGetSkillBallID=8004, uGetSkillDataID=3}");
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null));
            Assert.Equal(_STRINGDATA_.GetString(8706) + "Skill ball", AlertWnd.m_Self.m_Message.text);
        }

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
    }
}
