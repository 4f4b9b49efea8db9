using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// A hero's titles: the titles of the table, one clicked is asked for the hero; the hero is shown
/// again once the new title is set.
/// </summary>
public class MadelCollectionWnd : GeneralWnd<MadelCollectionWnd>
{
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public UIGrid m_NameList;

    DB_HERO_DATA m_Hero;

    void Start()
    {
        foreach (_SPECIALNAMEDATA_ name in _SPECIALNAMEDATA_.GetDataList())
        {
            uint uID = name.id;
            UIEventListener.Get(ListItemObj.Create(m_NameList, name.sName, string.Empty).gameObject).onClick = go =>
                NetworkTask.PostPacket(new C2M_ChangeSpecialName { lHeroUniqID = m_Hero.lUniqID, uSpecialNameID = uID });
        }
    }

    public void SetHero(DB_HERO_DATA hero)
    {
        m_Hero = hero;
        HeroWnd.ShowHero(hero, m_HeroName, m_HeroRank);
    }
}
