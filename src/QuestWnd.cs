using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The quest window: the player's quests, the tip of the quest picked (m_QuestTarget), the
/// achievements whose rewards wait, and the way to the special areas once there are some. The
/// tip finishes its quest or sweeps (raids) the map the quest asks to clear; a waiting
/// achievement is claimed by a click; the activity and records windows open from here.
/// </summary>
public class QuestWnd : GeneralWnd<QuestWnd>
{
    public UIGrid m_QuestList;
    public GameObject m_QuestTip;
    public UILabel m_TipName;
    public UILabel m_TipComment;
    public UIGrid m_AchievementList;
    public UILabel m_AchievementPoint;
    public GameObject m_SPAreaBtn;
    public GameObject m_GetSPAreaBtn;
    public GameObject m_FinishBtn;
    public GameObject m_RaidsBtn;
    public GameObject m_ActivityBtn;
    public GameObject m_VariousInfoBtn;
    [System.NonSerialized]
    public QuestObj m_QuestTarget;

    private Dictionary<uint, ListItemObj> m_AchievementObjs = new Dictionary<uint, ListItemObj>();

    void Start()
    {
        UpdateQuestList();
        foreach (DB_ACHIEVEMENT_DATA achievement in GData.PlayerParams.m_AchievementDatas.Values)
        {
            _ACHIEVEMENT_ data = _ACHIEVEMENT_.GetData(achievement.XID);
            m_AchievementObjs[achievement.XID] = ListItemObj.Create(m_AchievementList, achievement.XID.ToString(), data == null ? string.Empty : data.GetRewardString());
            UIEventListener.Get(m_AchievementObjs[achievement.XID].gameObject).onClick = go => NetworkTask.PostPacket(new C2M_FinishAchievement { XID = achievement.XID });
        }
        SetAchievementPoint();
        UIEventListener.Get(m_FinishBtn).onClick = go => NetworkTask.PostPacket(new C2M_FinishQuest { uQuestID = m_QuestTarget.m_QuestDBData.uQuestID });
        UIEventListener.Get(m_RaidsBtn).onClick = go => NetworkTask.PostPacket(new C2M_Raids { uMapID = _QUESTDATA_.GetData(m_QuestTarget.m_QuestDBData.uQuestID).uFinTar1 });
        m_SPAreaBtn.SetActive(GData.PlayerParams.m_SpecialMapData.Count > 0);
        UIEventListener.Get(m_SPAreaBtn).onClick = go => GeneralWnd<VientianeBookWnd>.Create("VientianeBookWnd", "ResGUI/VientianeBookWnd/");
        UIEventListener.Get(m_GetSPAreaBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetOneSPArea());
        UIEventListener.Get(m_ActivityBtn).onClick = go =>
        {
            GeneralWnd<ActivityWnd>.Create("ActivityWnd", "ResGUI/ActivityWnd/", false);
            NetworkTask.PostPacket(new C2M_LoadQuestData());
        };
        UIEventListener.Get(m_VariousInfoBtn).onClick = go =>
        {
            GeneralWnd<VariousInfoWnd>.Create("VariousInfoWnd", "ResGUI/VariousInfoWnd/");
            NetworkTask.PostPacket(new C2M_GetVariousInfo());
        };
    }

    public void UpdateQuestList()
    {
        ListItemObj.Clear(m_QuestList);
        foreach (DB_QUEST_DATA questData in GData.PlayerParams.m_QuestDatas)
        {
            UIEventListener.Get(QuestObj.Create(m_QuestList, questData).gameObject).onClick = go =>
            {
                m_QuestTarget = go.GetComponent<QuestObj>();
                UpdateQuestTip();
            };
        }
    }

    public void UpdateQuestTip()
    {
        m_QuestTip.SetActive(m_QuestTarget != null);
        if (m_QuestTarget != null)
        {
            m_TipName.text = m_QuestTarget.m_Name.text;
            m_TipComment.text = m_QuestTarget.m_Info.text;
        }
    }

    public void CloseQuestTip()
    {
        m_QuestTarget = null;
        UpdateQuestTip();
    }

    /// <summary>The quests were updated: the list shows which have a reward to get.</summary>
    public void ToGetReward()
    {
        CloseQuestTip();
        UpdateQuestList();
    }

    public void RemoveAchievementObj(uint XID)
    {
        ListItemObj.Remove(m_AchievementObjs, XID);
        SetAchievementPoint();
    }

    /// <summary>Shows how many achievements have a reward waiting.</summary>
    public void SetAchievementPoint()
    {
        m_AchievementPoint.text = m_AchievementObjs.Count.ToString();
    }

    public void OpenActiveMap(M2C_LoadSPArea reply)
    {
        m_SPAreaBtn.SetActive(reply.aSPMapDatas.Length > 0);
    }

    /// <summary>A special area was opened to the player.</summary>
    public void GetOneSPArea(M2C_GetOneSPArea reply)
    {
        m_SPAreaBtn.SetActive(true);
    }
}
