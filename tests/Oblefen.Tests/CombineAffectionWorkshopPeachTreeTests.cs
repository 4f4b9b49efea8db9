using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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
        /// <summary>
        /// Set by LogIn; stays null if the Proc constructor throws, which is why Dispose uses ?.
        /// </summary>
        Proc m_Server;

        /// <summary>Logs in as the player does, against these replies (the shipped ones when not
        /// given), and waits for the main window.</summary>
        void LogIn(string replies = null)
        {
            // The argument string is the port, then the replies path; the port has to match the
            // one written into connection record 1 below.
            m_Server = new Proc("GameServer", "7100 " + (replies ?? Path.Combine(AppContext.BaseDirectory, "replies.json")));
            Assert.True(m_Server.WaitFor("listening"));
            // GData is static, so a fresh PlayerParams keeps bag, techs and hero data from an
            // earlier test in the same process out of this one.
            GData.PlayerParams = new FY.PlayerParams();
            Game.Start();
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            _GAMEDATA_<_CONNECTION_>.GetData(1).wPort = 7100;
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            Click("m_LoginBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null));
        }

        /// <summary>
        /// Runs after every test, passed or failed, so no server is left holding port 7100 for the
        /// next LogIn.
        /// </summary>
        public void Dispose() { m_Server?.Dispose(); }

        /// <summary>A click on the active object of that name or path, once it has started.</summary>
        static void Click(string name)
        {
            // The frame before the search lets objects opened by the last step run Start; the
            // frame after the click lets the reaction to the click run its Update.
            Runtime.Frame();
            Assert.True(Game.RunUntil(() => Runtime.Find(name) != null), name);
            // Looked up again rather than reused from the wait, so a name or path, or the "#N"
            // form, resolves to the object that is active now.
            Runtime.Find(name).SendMessage("OnClick");
            Runtime.Frame();
        }

        void Received(string request)
        {
            Assert.True(Game.RunUntil(() => m_Server.Output.Contains("recv " + request)), request);
        }

        /// <summary>The note of that string shows; OK closes it.</summary>
        static void Note(uint uStringID) { Note(_STRINGDATA_.GetString(uStringID)); }

        static void Note(string text)
        {
            // Waits for the exact text, so a different note showing first makes the wait fail;
            // clicking OK then closes it, ready for the next step.
            Assert.True(Game.RunUntil(() => AlertWnd.m_Self != null && AlertWnd.m_Self.m_Message.text == text), text);
            Click("m_OKBtn");
        }

        /// <summary>A finger rubbing the hero's head inside its touch area for a second and a half.</summary>
        static void Rub()
        {
            // One frame first so the touch button has started before it is pressed.
            Runtime.Frame();
            GameObject head = Runtime.Find("m_TouchHeadBtn");
            // The pointer is placed on the first point before the press, so the rub starts inside
            // the area.
            Input.MovePointer(new Vector3(358, 645));
            head.SendMessage("OnPress", true);
            Stopwatch clock = Stopwatch.StartNew();
            // The loop runs on wall-clock time, and each pass sleeps at least 30 ms, so it makes
            // at most 50 frames; at 1/30 s each, the game sees at most about 1.67 s of rubbing.
            for (int i = 0; clock.Elapsed.TotalSeconds < 1.5; i++)
            {
                // Even passes move to (382, 675) and odd ones back to (358, 645), a 24 by 30 step,
                // so the pointer keeps moving across the head.
                Input.MovePointer(i % 2 == 0 ? new Vector3(382, 675) : new Vector3(358, 645));
                Thread.Sleep(30);
                Runtime.Frame();
            }
            // Releasing the press ends the rub.
            head.SendMessage("OnPress", false);
        }

        [Fact]
        public void CombineRefusesMissingMaterialsAndMakesTheOtherRecipeOnceAndTenTimesWithItsHero()
        {
            LogIn();
            Click("m_CombineBtn");
            Click("m_ItemBtns0");
            Click("5001/m_Bg");
            Click("m_btn2");
            // The second grid row shows "Owned: 0" for the first recipe's material, so Combine One
            // below has to be refused with note 8648.
            Assert.Equal("Owned: 0", GeneralWnd<CombineWnd>.m_Self.m_Grid.transform.GetChild(1).GetComponent<CombineItemObj>().m_ItemNum.text);
            Click("m_CombineOne");
            Note(8648);

            Click("m_ItemObj");
            // The same hero choice runs for one combine and then for ten, and the list is reopened
            // through m_ItemBtns0 after each.
            foreach (string combine in new[] { "m_CombineOne", "m_CombineTen" })
            {
                Click("102/m_Bg");
                Click("m_btn2");
                Click("m_CloadChoiceHero");
                Click("m_HeroBg");
                Click("m_ChoiceBtn");
                // Checks that hero 1 was taken before combining, since the request must carry
                // HeroID=1.
                Assert.Equal(1u, GeneralWnd<CombineWnd>.m_Self.m_ChoiceHeroID);
                Click(combine);
                Note(8652);
                // After each combine's note, the main combine screen has to be shown again.
                Assert.True(GeneralWnd<CombineWnd>.m_Self.m_CombineMainScreen.activeSelf);
                Click("m_ItemBtns0");
            }
            Received("C2M_CombineItem {ItemID=3, HeroID=1, Num=1}");
            Received("C2M_CombineItem {ItemID=3, HeroID=1, Num=10}");
            // 11 of item 102 is the one made plus the ten made, as the shipped replies give them.
            Assert.Equal(11u, GData.PlayerParams.GetItemNum(102));
            Game.KeptLevelAndBag(80002, 80005);
        }

        [Fact]
        public void RubbingTheHeadBuysAnInteractionThenShowsTheTalkAndABuyWithoutTheTicketIsRefused()
        {
            LogIn();
            Click("m_InteractiveBtn");
            Rub();
            Click("m_YesBtn");
            Received("C2M_BuyInteractiveTimes {}");
            Note(3837);
            // The produce-time label is string 8208 followed by the count the purchase gave, here
            // 1.
            Assert.Equal(_STRINGDATA_.GetString(8208) + "1", GeneralWnd<InteractiveWnd>.m_Self.m_ProduceTime.text);
            Game.KeptLevelAndBag(80003);

            Rub();
            // The second rub, with an interaction bought, sends PrincessMaker for hero 1 with
            // action 7.
            Received("C2M_PrincessMaker {uXID=1, bAction=7}");
            Assert.True(Game.RunUntil(() => MainScreen.self.m_TalkWnd != null && MainScreen.self.m_TalkWnd.gameObject.activeSelf));
            Assert.Equal("Swordsman", MainScreen.self.m_TalkWnd.m_Name1.text);
            // The "[00ff00]" colour tag precedes the hero's value, 5 after the talk.
            Assert.Equal("[00ff00]5", GeneralWnd<InteractiveWnd>.m_Self.m_LabelStatus[0].text);
            Game.KeptLevelAndBag(80003);

            // A third rub and Yes is refused with note 3828.
            Rub();
            Click("m_YesBtn");
            Note(3828);
        }

        [Fact]
        public void AnAwakenedMainHerosHeadIsRubbedWithinItsAwakeTouchArea()
        {
            LogIn();
            // Switches the main hero to 70002 and waits for its awake picture, so the following
            // rubs go through the awake touch area.
            Click("m_ChangeMainHeroWnd/m_HeroList/70002");
            Assert.True(Game.RunUntil(() => MainScreen.self.m_MainHeroPic.spriteName == "ResDATA/MERC/2_awake/"));
            Click("m_InteractiveBtn");
            Rub();
            Click("m_YesBtn");
            Note(3837);
            Rub();
            // The same rub points now reach hero 2, as uXID=2 shows.
            Received("C2M_PrincessMaker {uXID=2, bAction=7}");
        }

        [Fact]
        public void GivingAPresentShowsTheHerosNewValueAndAnswer()
        {
            LogIn();
            Click("m_InteractiveBtn");
            Click("m_GiveGiftBtn");
            Click("ItemObj");
            // The present given is the bag item with unique ID 80004, sent for hero 1.
            Received("C2M_GivePresentToHero {uXID=1, lItemUniqueID=80004}");
            // The present window closes itself once the reply arrives, and only then are the new
            // value and the talk checked.
            Assert.True(Game.RunUntil(() => GeneralWnd<GivePresentWnd>.m_Self == null));
            Assert.Equal("[00ff00]8", GeneralWnd<InteractiveWnd>.m_Self.m_LabelStatus[0].text);
            Assert.True(MainScreen.self.m_TalkWnd.gameObject.activeSelf);
        }

        [Fact]
        public void ATitleClickedIsAskedForTheMainHero()
        {
            LogIn();
            Click("m_MadelCollectionBtn");
            // The first row of the title list is "Phoenix", and clicking it asks for that title on
            // main hero 70001.
            Assert.Equal("Phoenix", GeneralWnd<MadelCollectionWnd>.m_Self.m_NameList.transform.GetChild(0).GetComponent<ListItemObj>().m_Name.text);
            Click("m_NameList/ListItemObj");
            Received("C2M_ChangeSpecialName {lHeroUniqID=70001, uSpecialNameID=1}");
            Note(3902);
        }

        [Fact]
        public void ClearingTheFavourQuestMarksItCleared()
        {
            LogIn();
            Click("m_PrincessQuestBtn");
            // The cleared mark is hidden before the clear and shown after it; favourability then
            // reads 50.
            Assert.False(GeneralWnd<PrincessQuestWnd>.m_Self.m_ClearObj.activeSelf);
            Click("m_ClearBtn");
            Received("C2M_ClearFavorabilityQuest {uXID=1}");
            Assert.True(Game.RunUntil(() => GeneralWnd<PrincessQuestWnd>.m_Self.m_ClearObj.activeSelf));
            Assert.Equal(50, GData.PlayerParams.m_HeroFeelings[1].iFavorability);
        }

        [Fact]
        public void WorkshopResearchesATechThenItsNextLevelAndResets()
        {
            LogIn();
            Click("m_WorkShopBtn");
            // The log-in's tech is reset first, so the line starts from its first level.
            Click("m_ResetBtn");
            Note(5321);
            Click("m_ResearchList/ListItemObj");
            Received("C2M_TechResearch {uTechID=101}");
            Note(string.Format(_STRINGDATA_.GetString(5315), "Injection study Lv1"));
            // After researching 101, the first row of the research list offers the next level, and
            // clicking it sends 102.
            UIGrid research = GeneralWnd<WorkShopWnd>.m_Self.m_ResearchList;
            Assert.Equal("Injection study Lv2 Lv.2", research.transform.GetChild(0).GetComponent<ListItemObj>().m_Name.text);
            Click("m_ResearchList/ListItemObj");
            Received("C2M_TechResearch {uTechID=102}");
            Note(string.Format(_STRINGDATA_.GetString(5315), "Injection study Lv2"));

            Click("m_ResetBtn");
            Received("C2M_TechReset {}");
            Note(5321);
            // The reset leaves the player with no techs at all.
            Assert.Empty(GData.PlayerParams.m_TechDatas);
        }

        [Fact]
        public void PeachTreeShowsItsDataIsWateredAndGivesItsItemAndEvent()
        {
            LogIn();
            // The login has to bring in the peach data with one watering before the tree window
            // opens.
            Assert.True(Game.RunUntil(() => GData.PlayerParams.m_PeachClientData != null && GData.PlayerParams.m_PeachClientData.nWaterCount == 1));
            Click("m_PeachTreeBtn");
            PeachTreeWnd tree = GeneralWnd<PeachTreeWnd>.m_Self;
            Received("C2M_UpdatePeachClientData {}");
            // Opening the tree asks for fresh data, and the reply lifts the count shown to 2;
            // watering then shows 3.
            Assert.True(Game.RunUntil(() => tree.m_WaterCount.text == "2"));
            Click("m_WaterBtn");
            Assert.True(Game.RunUntil(() => tree.m_WaterEffect.activeSelf));
            Assert.Equal("3", tree.m_WaterCount.text);
            Click("m_GetItemBtn");
            Click("m_EventBtn");
            Assert.True(Game.RunUntil(() => tree.m_GetItemEffect.activeSelf && tree.m_EventEffect.activeSelf));
        }

        [Fact]
        public void PeachTreeWateredAlreadyTodayShowsItsNote()
        {
            string replies = Path.Combine(Path.GetTempPath(), "wt18-peach.json");
            // A plain text replacement on the shipped file swaps the water reply's cResult 3 for
            // 1; if the text does not match exactly, the file stays as shipped and the wait for
            // note 9530 fails.
            File.WriteAllText(replies, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json"))
                .Replace(@"""class"": ""M2C_PeachTreeGetWater"", ""cResult"": 3", @"""class"": ""M2C_PeachTreeGetWater"", ""cResult"": 1"));
            LogIn(replies);
            Click("m_PeachTreeBtn");
            Click("m_WaterBtn");
            Note(9530);
            // After the refusal the water effect stays hidden.
            Assert.False(GeneralWnd<PeachTreeWnd>.m_Self.m_WaterEffect.activeSelf);
        }
    }
}
