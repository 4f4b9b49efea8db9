using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// The main screen's quest bar: the quest to do next, and the button that opens the quest window
/// (m_QuestWnd while it is open).
/// </summary>
public class QuestWndList : MonoBehaviour
{
    public UILabel m_GuideQuest;
    public GameObject m_QuestBtn;
    [System.NonSerialized]
    public QuestWnd m_QuestWnd;

    void Start()
    {
        UIEventListener.Get(m_QuestBtn).onClick = go => m_QuestWnd = GeneralWnd<QuestWnd>.Create("QuestWnd", "ResGUI/QuestWnd/");
        SetGuideQuest();
    }

    /// <summary>Shows the first of the player's quests.</summary>
    public void SetGuideQuest()
    {
        _QUESTDATA_ quest = GData.PlayerParams.m_QuestDatas.Length == 0 ? null : _QUESTDATA_.GetData(GData.PlayerParams.m_QuestDatas[0].uQuestID);
        m_GuideQuest.text = quest == null ? string.Empty : quest.pName;
    }
}
