using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A hero's level up: the hero, the button that asks for it, and the hero at its new level when
/// the server confirms it.
/// </summary>
public class HeroLevelUpWnd : GeneralWnd<HeroLevelUpWnd>
{
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public GameObject m_SuccessAnim;
    public GameObject m_LevelUpBtn;
    public DB_HERO_DATA m_HeroDBData;

    void Start()
    {
        UIEventListener.Get(m_LevelUpBtn).onClick = go => NetworkTask.PostPacket(new C2M_UpdataLevelUp { lHeroUID = m_HeroDBData.lUniqID });
    }

    public void Init(DB_HERO_DATA hero)
    {
        m_HeroDBData = hero;
        HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
    }

    public void ShowSuccessAnim(M2C_UpdataLevelUp data)
    {
        Init(data.HeroData);
        m_SuccessAnim.SetActive(true);
        Oblefen.Tasks.MainTask.m_MainTask.ReFreshUIData();
    }
}
