using System;
using System.IO;
using Oblefen.Tasks;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>Combine, affection, the personal workshop and the peach tree, clicked from the main
    /// screen against the server stand-in with the shipped replies.</summary>
    public class CombineAffectionWorkshopPeachTreeTests : IDisposable
    {
        readonly Proc m_Server;

        /// <summary>Logs in as the player does and waits for the main window.</summary>
        public CombineAffectionWorkshopPeachTreeTests()
        {
            m_Server = new Proc("GameServer", "7100 " + Path.Combine(AppContext.BaseDirectory, "replies.json"));
            Assert.True(m_Server.WaitFor("listening"));
            Game.Start();
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            _GAMEDATA_<_CONNECTION_>.GetData(1).wPort = 7100;
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            Click("m_LoginBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null));
        }

        public void Dispose() { m_Server.Dispose(); }

        /// <summary>A click on the active object of that name or path, once it has started.</summary>
        static void Click(string name)
        {
            Runtime.Frame();
            GameObject go = Runtime.Find(name);
            Assert.True(go != null, name);
            go.SendMessage("OnClick");
            Runtime.Frame();
        }

        void Received(string request)
        {
            Assert.True(Game.RunUntil(() => m_Server.Output.Contains("recv " + request)), request);
        }

        /// <summary>The note of that string shows; OK closes it.</summary>
        static void Note(uint uStringID)
        {
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null && AlertWnd.m_Self.m_Message.text == _STRINGDATA_.GetString(uStringID)), uStringID.ToString());
            Click("m_OKBtn");
        }

        [Fact]
        public void CombineRefusesMissingMaterialsAndMakesTheOtherRecipeOnceAndTenTimesWithItsHero()
        {
            Click("m_CombineBtn");
            Click("m_ItemBtns0");
            Click("5001/m_Bg");
            Click("m_btn2");
            Assert.Equal("Owned: 0", GeneralWnd<CombineWnd>.m_Self.m_Grid.transform.GetChild(1).GetComponent<CombineItemObj>().m_ItemNum.text);
            Click("m_CombineOne");
            Note(8648);

            Click("m_ItemObj");
            foreach (string combine in new[] { "m_CombineOne", "m_CombineTen" })
            {
                Click("102/m_Bg");
                Click("m_btn2");
                Click("m_CloadChoiceHero");
                Click("m_HeroBg");
                Click("m_ChoiceBtn");
                Assert.Equal(1u, GeneralWnd<CombineWnd>.m_Self.m_ChoiceHeroID);
                Click(combine);
                Note(8652);
                Assert.True(GeneralWnd<CombineWnd>.m_Self.m_CombineMainScreen.activeSelf);
                Click("m_ItemBtns0");
            }
            Received("C2M_CombineItem {ItemID=3, HeroID=1, Num=1}");
            Received("C2M_CombineItem {ItemID=3, HeroID=1, Num=10}");
            Assert.Equal(10u, GData.PlayerParams.GetItemNum(102));
        }
    }
}
