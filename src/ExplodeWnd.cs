using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// Breaking a hero up into items: the hero chosen in the list, the items it surely and maybe
/// gives, the button that breaks it up, and the result.
/// </summary>
public class ExplodeWnd : GeneralWnd<ExplodeWnd>
{
    public UIGrid m_HeroList;
    public GameObject m_HeroObj;
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public UILabel m_CertainlyGets;
    public UILabel m_OddsGets;
    public GameObject m_ExplodeBtn;
    public GameObject m_ResultObj;
    public UILabel m_Comment;
    public UILabel m_GetItems;

    readonly List<long> m_Picked = new List<long>();

    void Start()
    {
        UIEventListener.Get(m_ExplodeBtn).onClick = go => { if (m_Picked.Count > 0) NetworkTask.PostPacket(new C2M_Explode { lHeroUID = m_Picked[0] }); };
        ListHeroes();
    }

    /// <summary>Lists the heroes again; picking one asks what it gives.</summary>
    void ListHeroes()
    {
        SetExplodeHero(null);
        HeroSelectWnd2.ListHeroes(m_HeroList, m_Picked, false, () =>
        {
            SetExplodeHero(m_Picked.Count == 0 ? null : GData.PlayerParams.GetHeroDataBylUniqID(m_Picked[0]));
            if (m_Picked.Count > 0)
                NetworkTask.PostPacket(new C2M_GetExplodeData { lHeroUID = m_Picked[0] });
        });
    }

    /// <summary>The hero to break up; null clears the choice, and the pick in the list.</summary>
    public void SetExplodeHero(DB_HERO_DATA hero)
    {
        m_HeroObj.SetActive(hero != null);
        if (hero != null)
            HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
        else
            m_Picked.Clear();
        m_CertainlyGets.text = m_OddsGets.text = string.Empty;
    }

    public void SetExplodeData(uint[] uCertainlyGets, uint[] uOddsGets)
    {
        m_CertainlyGets.text = ItemObj.ItemNames(uCertainlyGets);
        m_OddsGets.text = ItemObj.ItemNames(uOddsGets);
    }

    /// <summary>Shows the server's comment and the items got, then lists the heroes left.</summary>
    public IEnumerator PlayAnim(string pComment, uint[] uGetItemIDs)
    {
        m_Comment.text = pComment;
        m_GetItems.text = ItemObj.ItemNames(uGetItemIDs);
        m_ResultObj.SetActive(true);
        yield return new WaitForSeconds(1f);
        ListHeroes();
    }
}
