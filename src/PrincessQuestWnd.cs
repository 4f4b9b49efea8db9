using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// A hero's affection quest: its button asks to clear it; the window marks it cleared, or says
/// the affection is too low.
/// </summary>
public class PrincessQuestWnd : GeneralWnd<PrincessQuestWnd>
{
    public GameObject m_ClearObj;
    public GameObject m_ClearBtn;

    DB_HERO_DATA m_Hero;

    void Start()
    {
        UIEventListener.Get(m_ClearBtn).onClick = go =>
            NetworkTask.PostPacket(new C2M_ClearFavorabilityQuest { uXID = _HERODATA_.GetData(m_Hero.uXID).uPicid });
    }

    public void SetHero(DB_HERO_DATA hero)
    {
        m_Hero = hero;
        m_ClearObj.SetActive(false);
    }

    public void ClearQuest()
    {
        m_ClearObj.SetActive(true);
    }

    /// <summary>Not enough affection (feeling points) for the quest.</summary>
    public void ErrorForNoFP()
    {
        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(3812));
    }
}
