using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The hero screen of the main screen: the hero list and the button that buys one more hero slot
/// (special product 202).
/// </summary>
public class HeroWnd : MonoBehaviour
{
    public HeroSelectWnd2 m_HeroSelectWnd2;
    public GameObject m_AddHeroSlotBtn;
    public DB_SHOP_ITEM_DATA m_ShopItem;

    void Start()
    {
        m_ShopItem = SelectNumWnd.ShowSlotBtn(202, m_AddHeroSlotBtn);
    }

    /// <summary>Shows a hero's name with its level, and its rank.</summary>
    public static void ShowHero(DB_HERO_DATA hero, UILabel name, UISprite rank)
    {
        _HERODATA_ data = _HERODATA_.GetData(hero.uXID);
        name.text = data.pName + " " + _STRINGDATA_.GetString(177) + hero.nLevel;
        rank.spriteName = _HERODATA_.GetPicName(data.cRank, GData.GetCountryString());
    }
}
