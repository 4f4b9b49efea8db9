using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The hero screen of the main screen: the hero list, the button that buys one more hero slot
/// (special product 202), and the buttons that lead to selling heroes and to raising or breaking
/// up the hero picked in the list.
/// </summary>
public class HeroWnd : MonoBehaviour
{
    public HeroSelectWnd2 m_HeroSelectWnd2;
    public GameObject m_AddHeroSlotBtn;
    public GameObject m_HeroSellBtn;
    public GameObject m_HeroLevelUpBtn;
    public GameObject m_HeroRankUpBtn;
    public GameObject m_HeroAwakeningBtn;
    public GameObject m_HeroExplodeBtn;
    public DB_SHOP_ITEM_DATA m_ShopItem;

    void Start()
    {
        m_ShopItem = SelectNumWnd.ShowSlotBtn(202, m_AddHeroSlotBtn);
        UIEventListener.Get(m_HeroSellBtn).onClick = go => MainScreen.self.OpenHeroMenuWnd(HeroMenuWnd.SubsetType.SELL);
        UIEventListener.Get(m_HeroLevelUpBtn).onClick = go => MainScreen.self.OpenHeroLevelUpWnd(m_HeroSelectWnd2.PickedHero());
        UIEventListener.Get(m_HeroRankUpBtn).onClick = go => MainScreen.self.OpenHeroRankUpWnd(m_HeroSelectWnd2.PickedHero());
        UIEventListener.Get(m_HeroAwakeningBtn).onClick = go => MainScreen.self.OpenHeroRankUpAwakeningWnd(m_HeroSelectWnd2.PickedHero());
        UIEventListener.Get(m_HeroExplodeBtn).onClick = go => MainScreen.self.OpenExplodeWnd();
    }

    /// <summary>A hero's name with its level.</summary>
    public static string HeroName(DB_HERO_DATA hero)
    {
        return _HERODATA_.GetData(hero.uXID).pName + " " + _STRINGDATA_.GetString(177) + hero.nLevel;
    }

    /// <summary>Shows a hero's name with its level, and its rank.</summary>
    public static void ShowHero(DB_HERO_DATA hero, UILabel name, UISprite rank)
    {
        name.text = HeroName(hero);
        rank.spriteName = _HERODATA_.GetPicName(_HERODATA_.GetData(hero.uXID).cRank, GData.GetCountryString());
    }
}
