using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A hero's rank up, plain or by blessing: the hero to raise, shown again after the rank up or a
/// change to the items.
/// </summary>
public class HeroRankUpWnd : GeneralWnd<HeroRankUpWnd>
{
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public GameObject m_SuccessAnim;
    public GameObject m_RankUpBtn;
    public GameObject m_BlessBtn;
    public DB_HERO_DATA m_RankUpHeroDBData;

    void Start()
    {
        UIEventListener.Get(m_RankUpBtn).onClick = go => NetworkTask.PostPacket(new C2M_RankUp { lHeroUID = m_RankUpHeroDBData.lUniqID });
        UIEventListener.Get(m_BlessBtn).onClick = go => NetworkTask.PostPacket(new C2M_BlessRankUp { lHeroUID = m_RankUpHeroDBData.lUniqID });
    }

    public void SetRankUpHero(DB_HERO_DATA hero)
    {
        m_RankUpHeroDBData = hero;
        HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
    }

    public void AfterM2C_RankUp(DB_HERO_DATA hero)
    {
        SetRankUpHero(hero);
        m_SuccessAnim.SetActive(true);
    }
}
