using UnityEngine;

/// <summary>
/// The charm shop: products bought with charms. m_CharmItemObject are the objects of its item
/// page.
/// </summary>
public class CharmShopWnd : ShopListWnd<CharmShopWnd>
{
    public GameObject[] m_CharmItemObject;
    public UILabel m_CharmNumber;

    protected override EShoppingType ShopType { get { return EShoppingType.Charm_Shop; } }

    void Start()
    {
        InitItemShop();
    }

    /// <summary>Shows the item page: the player's charms and the products.</summary>
    public void InitItemShop()
    {
        m_CharmNumber.text = GData.PlayerParams.m_SelfData.nCharms.ToString();
        CreateShopObj();
    }
}
