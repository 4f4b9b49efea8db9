/*
 * Create loads the prefab through DrawAnim with one step per hero and shows the first at once;
 * each next click shows the following hero until they run out, and then the object is destroyed,
 * which clears self and tells the opener.
 */
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The heroes a draw gave, one at a time: picture, name, level and rank. self is the one showing.
/// </summary>
public class DrawCardAnim : DrawAnim
{
    public static DrawCardAnim self;

    public UISprite m_HeroPic;
    public UILabel m_HeroName;
    public UISprite m_HeroRank;

    DB_HERO_DATA[] m_Heroes;

    public static DrawCardAnim Create(Transform Parent, Vector3 Pos, DB_HERO_DATA[] heroes, DisableAnimWndFunc disableAnimWnd)
    {
        DrawCardAnim anim = Create<DrawCardAnim>("DrawCardAnim", Parent, Pos, heroes.Length, disableAnimWnd);
        self = anim;
        anim.m_Heroes = heroes;
        // go is unused, so null is fine; with no heroes the count is 0, so this destroys the show
        // at once.
        anim.ShowNext(null);
        return anim;
    }

    protected override void Show(int nIndex)
    {
        DB_HERO_DATA hero = m_Heroes[nIndex];
        HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
        m_HeroPic.LoadAndSetIconExbyCharaPic(GData.PlayerParams.GetCharaPic(hero.uXID, new ProtoHero(hero.uXID, hero.nLevel).bAwakeSet));
    }

    protected override void OnDestroy()
    {
        // A newer show may have replaced self already, and it keeps that reference.
        if (self == this)
            self = null;
        base.OnDestroy();
    }
}
