using UnityEngine;

/// <summary>
/// The charm shop: products bought with charms. m_CharmItemObject are the objects of its item
/// page.
/// </summary>
public class CharmShopWnd : ShopListWnd<CharmShopWnd>
{
    public GameObject[] m_CharmItemObject;
    public UILabel m_CharmNumber;

    void Start()
    {
        InitItemShop();
    }

    /// <summary>Shows the item page with the player's charms.</summary>
    public void InitItemShop()
    {
        m_CharmNumber.text = GData.PlayerParams.m_SelfData.nCharms.ToString();
    }
}
