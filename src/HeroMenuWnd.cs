using System.Collections.Generic;
using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The hero menu, opened on one of its tabs, with the number of heroes against the limit. On the
/// sell tab the heroes picked in the list are sold.
/// </summary>
public class HeroMenuWnd : GeneralWnd<HeroMenuWnd>
{
    public enum SubsetType
    {
        SELL,
    }

    public UILabel m_HeroNum;
    public UIGrid m_HeroList;
    public GameObject m_SellBtn;
    public SubsetType m_SubsetType;

    readonly List<long> m_Picked = new List<long>();

    void Start()
    {
        UIEventListener.Get(m_SellBtn).onClick = SellHeroes;
    }

    /// <summary>Opens the menu again on the tab, after a change to the heroes.</summary>
    public void OpenWndCallBack(SubsetType type)
    {
        m_SubsetType = type;
        m_HeroNum.text = HeroSelectWnd2.HeroNum();
        HeroSelectWnd2.ListHeroes(m_HeroList, m_Picked, true);
        gameObject.SetActive(true);
    }

    void SellHeroes(GameObject go)
    {
        if (m_Picked.Count > 0)
            NetworkTask.PostPacket(new C2M_DeleteHero { lHeroUIDs = m_Picked.ToArray() });
    }
}
