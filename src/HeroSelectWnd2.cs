using System.Collections.Generic;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The hero list of the hero screen, with the number of heroes against the limit; the hero
/// picked in it is the one the hero screen's buttons raise.
/// </summary>
public class HeroSelectWnd2 : MonoBehaviour
{
    public UILabel m_HeroNum;
    public UIGrid m_HeroList;

    readonly List<long> m_Picked = new List<long>();

    void Start()
    {
        ReFreshUIData();
    }

    /// <summary>Lists the player's heroes again, as the player's data now holds them, none picked.</summary>
    public void ReFreshUIData()
    {
        UpdateHeroNum();
        ListHeroes(m_HeroList, m_Picked, false);
    }

    public void UpdateHeroNum()
    {
        m_HeroNum.text = HeroNum();
    }

    /// <summary>"heroes/limit".</summary>
    public static string HeroNum()
    {
        return GData.PlayerParams.m_HeroDatas.Count + "/" + GData.PlayerParams.GetHeroLimit();
    }

    /// <summary>The hero picked in the list, the main hero while none is.</summary>
    public DB_HERO_DATA PickedHero()
    {
        DB_HERO_DATA hero = m_Picked.Count == 0 ? null : GData.PlayerParams.GetHeroDataBylUniqID(m_Picked[0]);
        return hero ?? MainScreen.self.GetMainHero();
    }

    /// <summary>Lists the player's heroes in list, a line each named by the hero's id. A click picks
    /// the hero, marked "+" on its line, or takes the pick back; bMany lets more than one be picked.
    /// picked holds the ids picked, none at first; onPick, if given, runs after each click.</summary>
    public static void ListHeroes(UIGrid list, List<long> picked, bool bMany, System.Action onPick = null)
    {
        ListItemObj.Clear(list);
        picked.Clear();
        Dictionary<long, ListItemObj> lines = new Dictionary<long, ListItemObj>();
        foreach (DB_HERO_DATA hero in GData.PlayerParams.m_HeroDatas.Values)
        {
            long lUniqID = hero.lUniqID;
            ListItemObj line = ListItemObj.Create(list, HeroWnd.HeroName(hero), string.Empty);
            line.name = lUniqID.ToString();
            lines.Add(lUniqID, line);
            UIEventListener.Get(line.gameObject).onClick = go =>
            {
                if (!picked.Remove(lUniqID))
                {
                    if (!bMany)
                    {
                        foreach (long lOld in picked)
                            lines[lOld].m_Info.text = string.Empty;
                        picked.Clear();
                    }
                    picked.Add(lUniqID);
                }
                line.m_Info.text = picked.Contains(lUniqID) ? "+" : string.Empty;
                if (onPick != null)
                    onPick();
            };
        }
    }
}
