using System;
using System.IO;
using Oblefen.Tasks;
using TELRELIN.GameData;
using UnityEngine;
using Xunit;

namespace Oblefen.Tests
{
    /// <summary>Quests, story talk, adventures, battles, challenge stages and the addendum boss, clicked
    /// from the main screen against the server stand-in with the shipped replies.</summary>
    public class QuestsAndBattlesTests : IDisposable
    {
        readonly Proc m_Server;

        public QuestsAndBattlesTests()
        {
            m_Server = new Proc("GameServer", "7100 " + Path.Combine(AppContext.BaseDirectory, "replies.json"));
            Assert.True(m_Server.WaitFor("listening"));
            Game.Start();
            Assert.True(Game.RunUntil(() => TitleTask.m_TitleWnd != null));
            TitleTask.m_TitleWnd.m_AccountInput.text = "player-1";
            Click("m_LoginBtn");
            Assert.True(Game.RunUntil(() => GeneralWnd<MainWnd>.m_Self != null && GData.PlayerParams.m_QuestDatas.Length > 0));
        }

        public void Dispose()
        {
            m_Server.Dispose();
        }

        static void Click(string path)
        {
            Runtime.Frame();
            GameObject go = Runtime.Find(path);
            Assert.True(go != null, path);
            go.SendMessage("OnClick");
            Runtime.Frame();
        }

        static string Text(string path)
        {
            GameObject go = Runtime.Find(path);
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        /// <summary>The server got the request, and the screen then shows the text at path.</summary>
        void Shows(string request, string path, string text)
        {
            Assert.True(m_Server.WaitFor("recv " + request), request);
            Assert.True(Game.RunUntil(() => Text(path) == text), path + " = " + Text(path));
        }

        static void OpenQuestWnd()
        {
            Click("m_QuestBtn");
            Click("QuestWndList/m_QuestBtn");
        }

        [Fact]
        public void FinishedQuestPlaysItsTwoTalkLinesAndIsSkippedWithItsConfirm()
        {
            OpenQuestWnd();
            Click("m_QuestList/1");
            Click("QuestWnd/m_FinishBtn");
            Shows("C2M_FinishQuest {uQuestID=1}", "TalkWnd/m_DialogText", "The first march is done.");
            Assert.Equal("Swordsman", Text("TalkWnd/m_Name1"));
            Click("TalkWnd/m_TouchBC");
            Assert.True(Game.RunUntil(() => Text("TalkWnd/m_DialogText") == "Then on to the second."));
            Click("TalkWnd/m_SkipBtn");
            Assert.Equal(_STRINGDATA_.GetString(2307), Text("AlertYesNo/m_Message"));
            Click("AlertYesNo/m_YesBtn");
            Assert.Equal("Reward: AP potion S x1", Text("AlertWnd/m_Message"));
            Assert.Null(Runtime.Find("TalkWnd"));
            Assert.Null(Runtime.Find("m_QuestList/1"));
        }

        [Fact]
        public void QuestRefusalShowsItsNote()
        {
            OpenQuestWnd();
            Click("m_QuestList/3");
            Click("QuestWnd/m_FinishBtn");
            Shows("C2M_FinishQuest {uQuestID=3}", "AlertWnd/m_Message", _STRINGDATA_.GetString(4312));
        }

        [Fact]
        public void AchievementIsClaimed()
        {
            OpenQuestWnd();
            Click("m_AchievementList/ListItemObj");
            Shows("C2M_FinishAchievement {XID=1}", "AlertWnd/m_Message", "Reward: Gold x1000 AP potion S");
            Assert.Equal("0", Text("m_AchievementPoint"));
            Assert.Equal("6000", Text("m_MoneyLabel"));
        }

        [Fact]
        public void EventBookEntryIsFinished()
        {
            Click("m_EventBookList/ListItemObj");
            Shows("C2M_FinishEventBook {uXID=1}", "AlertWnd/m_Message", "Event book reward: AP potion S");
            Assert.Null(Runtime.Find("m_EventBookList/ListItemObj"));
        }

        [Fact]
        public void SweepShowsItsResultWindow()
        {
            OpenQuestWnd();
            Click("m_QuestList/1");
            Click("m_RaidsBtn");
            Shows("C2M_Raids {uMapID=1}", "RaidsResultWnd/m_ItemList/ListItemObj/m_Name", "Smith stone");
            Assert.Equal("Monk", Text("RaidsResultWnd/m_HeroList/ListItemObj/m_Name"));
            Assert.True(m_Server.WaitFor("recv C2M_UpdateQuest {update_type=0}"));
        }

        [Fact]
        public void ActivityWindowListsTheQuests()
        {
            OpenQuestWnd();
            Click("m_ActivityBtn");
            Shows("C2M_LoadQuestData {}", "ActivityWnd/m_QuestList/2/m_Name", "Second march");
            Assert.Null(Runtime.Find("ActivityWnd/m_QuestList/3"));
        }

        [Fact]
        public void VariousInfoShowsTheRecords()
        {
            OpenQuestWnd();
            Click("m_VariousInfoBtn");
            Shows("C2M_GetVariousInfo {}", "VariousInfoWnd/m_InfoNum", "3");
        }
    }
}
