using System.Linq;
using UnityEngine;

/// <summary>
/// A party in a window: its heroes, and the part where heroes are picked for it.
/// </summary>
public class PartyObj : MonoBehaviour
{
    public UIGrid m_HeroList;
    public GameObject m_HeroSelectWnd;

    public void SetParty(long[] lHeroUniqIDs)
    {
        BattleWnd.ShowHeros(m_HeroList, lHeroUniqIDs.Select(GData.PlayerParams.GetHeroDataBylUniqID));
    }
}
