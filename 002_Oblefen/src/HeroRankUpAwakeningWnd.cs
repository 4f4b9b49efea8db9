using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A hero's rank up by awakening: shows the awakened hero when the server confirms it.
/// </summary>
public class HeroRankUpAwakeningWnd : GeneralWnd<HeroRankUpAwakeningWnd>
{
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public GameObject m_SuccessAnim;

    public void ShowSuccessAnim(DB_HERO_DATA hero)
    {
        HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
        m_SuccessAnim.SetActive(true);
    }
}
