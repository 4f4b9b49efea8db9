using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A hero's rank up by awakening: the hero, the button that asks for it, and the awakened hero
/// when the server confirms it.
/// </summary>
public class HeroRankUpAwakeningWnd : GeneralWnd<HeroRankUpAwakeningWnd>
{
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public GameObject m_SuccessAnim;
    public GameObject m_AwakeningBtn;
    public DB_HERO_DATA m_HeroDBData;

    void Start()
    {
        UIEventListener.Get(m_AwakeningBtn).onClick = go => NetworkTask.PostPacket(new C2M_AwakeningRankUp { lHeroUID = m_HeroDBData.lUniqID });
    }

    public void Init(DB_HERO_DATA hero)
    {
        m_HeroDBData = hero;
        HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
    }

    public void ShowSuccessAnim(DB_HERO_DATA hero)
    {
        Init(hero);
        m_SuccessAnim.SetActive(true);
    }
}
