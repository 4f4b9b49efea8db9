using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A hero's titles: shows the hero again once a new title is set.
/// </summary>
public class MadelCollectionWnd : GeneralWnd<MadelCollectionWnd>
{
    public UILabel m_HeroName;
    public UISprite m_HeroRank;

    public void SetHero(DB_HERO_DATA hero)
    {
        HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
    }
}
