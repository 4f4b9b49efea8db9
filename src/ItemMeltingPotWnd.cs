using System.Collections.Generic;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// Melting items down into recycle points: the items of the bag to pick from, the melt button, the
/// points, and the point shop's product 221 offered from its buy button.
/// </summary>
public class ItemMeltingPotWnd : GeneralWnd<ItemMeltingPotWnd>
{
    public UIGrid m_Grid;
    public UILabel m_RecyclingPoint;
    public GameObject m_MeltBtn;
    public GameObject m_BuyBtn;
    public GameObject m_SuccessAnim;
    /// <summary>The items picked to melt.</summary>
    public List<DB_ITEM_DATA> m_ToRecycleList = new List<DB_ITEM_DATA>();
    /// <summary>Set while the point shop's products are asked for, to offer m_DBShopItem from them.</summary>
    public bool m_IsAlerting;
    public DB_SHOP_ITEM_DATA m_DBShopItem;

    readonly List<ItemObj> m_ItemObjs = new List<ItemObj>();

    void Start()
    {
        UIEventListener.Get(m_MeltBtn).onClick = Melt;
        UIEventListener.Get(m_BuyBtn).onClick = AskForProducts;
        UpdateData();
    }

    /// <summary>Lists the bag again and shows the points.</summary>
    public void UpdateData()
    {
        ItemObj.CreateBagList(m_ItemObjs, m_Grid, Pick);
        UpdateRecyclingPoint();
    }

    void Pick(ItemObj obj)
    {
        if (m_ToRecycleList.Remove(obj.m_ItemDBData))
        {
            obj.CancelSelect();
        }
        else
        {
            m_ToRecycleList.Add(obj.m_ItemDBData);
            obj.Select();
        }
    }

    void Melt(GameObject go)
    {
        if (m_ToRecycleList.Count > 0)
            NetworkTask.PostPacket(new C2M_ItemMeltingPot { lItemUniqueIDs = m_ToRecycleList.ConvertAll(item => item.lUniqID).ToArray() });
    }

    public void UpdateRecyclingPoint()
    {
        m_RecyclingPoint.text = GData.PlayerParams.m_SelfData.nRecyclingPoint.ToString();
    }

    public void AfterM2C_ItemMeltingPot()
    {
        m_SuccessAnim.SetActive(true);
    }

    void AskForProducts(GameObject go)
    {
        m_IsAlerting = true;
        NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)EShoppingType.PointShop });
    }

    /// <summary>Offers m_DBShopItem, the product the point shop sent.</summary>
    public void CreateAlertYesNo()
    {
        m_IsAlerting = false;
        SelectNumWnd.AskToBuy(m_DBShopItem, (byte)EShoppingType.PointShop);
    }
}
