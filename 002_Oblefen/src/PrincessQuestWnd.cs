using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// A hero's affection quest: marks it cleared, or says the affection is too low.
/// </summary>
public class PrincessQuestWnd : GeneralWnd<PrincessQuestWnd>
{
    public GameObject m_ClearObj;

    public void ClearQuest()
    {
        m_ClearObj.SetActive(true);
    }

    /// <summary>Not enough affection (feeling points) for the quest.</summary>
    public void ErrorForNoFP()
    {
        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), _STRINGDATA_.GetString(3812));
    }
}
