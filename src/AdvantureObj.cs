using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// One expedition slot of the adventure window: the hero in it, whether an expedition runs, and
/// the buttons that send the hero picked in the window, speed the expedition up or call it off.
/// </summary>
public class AdvantureObj : MonoBehaviour
{
    public UILabel m_HeroName;
    public GameObject m_OnAdvanture;
    public GameObject m_StartBtn;
    public GameObject m_SpeedUpBtn;
    public GameObject m_RemoveBtn;

    public DB_ADVANTURE_DATA m_AdvantureDBData;
    public DB_HERO_DATA m_HeroDBData;
    /// <summary>The slot's index in the window, set by the window.</summary>
    [System.NonSerialized]
    public byte m_cIndex;

    void Start()
    {
        UIEventListener.Get(m_StartBtn).onClick = go => StartAdvanture();
        UIEventListener.Get(m_SpeedUpBtn).onClick = go => NetworkTask.PostPacket(new C2M_AdvantureAddSpeed { cAdvantureIndex = m_cIndex });
        UIEventListener.Get(m_RemoveBtn).onClick = go => NetworkTask.PostPacket(new C2M_RemoveAdvanture { cIndex = m_cIndex });
    }

    /// <summary>Sends the hero picked in the adventure window; the slot holds the hero from now on.</summary>
    void StartAdvanture()
    {
        DB_HERO_DATA hero = MainScreen.self.m_AdvantureWnd.m_ChosenHero;
        if (hero == null || m_AdvantureDBData != null)
            return;
        m_HeroDBData = hero;
        MainScreen.self.m_AdvantureWnd.m_ChosenHero = null;
        MainScreen.self.m_AdvantureWnd.m_ChosenHeroName.text = string.Empty;
        NetworkTask.PostPacket(new C2M_StartAdvanture { cAdvantureIndex = m_cIndex, lHeroUniqID = hero.lUniqID });
    }

    public void SetData()
    {
        _HERODATA_ hero = m_HeroDBData == null ? null : _HERODATA_.GetData(m_HeroDBData.uXID);
        m_HeroName.text = hero == null ? string.Empty : hero.pName;
        m_OnAdvanture.SetActive(m_AdvantureDBData != null);
    }
}
