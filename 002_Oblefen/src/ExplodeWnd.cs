using System.Collections;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// Breaking a hero up into items: the chosen hero, the items it surely and maybe gives, and the
/// result.
/// </summary>
public class ExplodeWnd : GeneralWnd<ExplodeWnd>
{
    public GameObject m_HeroObj;
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public UILabel m_CertainlyGets;
    public UILabel m_OddsGets;
    public GameObject m_ResultObj;
    public UILabel m_Comment;
    public UILabel m_GetItems;

    /// <summary>The hero to break up; null clears the choice.</summary>
    public void SetExplodeHero(DB_HERO_DATA hero)
    {
        m_HeroObj.SetActive(hero != null);
        if (hero != null)
            HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
        m_CertainlyGets.text = m_OddsGets.text = string.Empty;
    }

    public void SetExplodeData(uint[] uCertainlyGets, uint[] uOddsGets)
    {
        m_CertainlyGets.text = ItemObj.ItemNames(uCertainlyGets);
        m_OddsGets.text = ItemObj.ItemNames(uOddsGets);
    }

    /// <summary>Shows the server's comment and the items got, then clears the hero.</summary>
    public IEnumerator PlayAnim(string pComment, uint[] uGetItemIDs)
    {
        m_Comment.text = pComment;
        m_GetItems.text = ItemObj.ItemNames(uGetItemIDs);
        m_ResultObj.SetActive(true);
        yield return new WaitForSeconds(1f);
        SetExplodeHero(null);
    }
}
