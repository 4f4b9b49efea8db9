using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// Picks how many of a shop product to buy, up to what its limit leaves, and buys them.
/// </summary>
public class SelectNumWnd : GeneralWnd<SelectNumWnd>
{
    public UILabel m_ItemName;
    public UILabel m_Num;
    public UILabel m_Price;
    public GameObject m_PlusBtn;
    public GameObject m_MinusBtn;
    public GameObject m_BuyBtn;
    public GameObject m_CloseBtn;

    DB_SHOP_ITEM_DATA m_ShopData;
    byte m_cCurrency;
    int m_nNum;

    void Start()
    {
        UIEventListener.Get(m_PlusBtn).onClick = go => SetNum(m_nNum + 1);
        UIEventListener.Get(m_MinusBtn).onClick = go => SetNum(m_nNum - 1);
        UIEventListener.Get(m_BuyBtn).onClick = go => Buy(m_ShopData, m_cCurrency, (uint)m_nNum);
        UIEventListener.Get(m_CloseBtn).onClick = go => PlayAnim(false);
    }

    public static SelectNumWnd Create(Transform Parent, Vector3 Pos)
    {
        Create("SelectNumWnd", "ResGUI/ShopWnd/", false);
        m_Self.transform.parent = Parent;
        m_Self.transform.localPosition = Pos;
        return m_Self;
    }

    /// <summary>The product and its currency (EShoppingType); uIndex, its place in the shop, takes no part in buying.</summary>
    public void SetData(DB_SHOP_ITEM_DATA ShopData, byte cCurrency, uint uIndex)
    {
        m_ShopData = ShopData;
        m_cCurrency = cCurrency;
        m_ItemName.text = ShopData.pShopProductName;
        SetNum(1);
    }

    public void PlayAnim(bool bForward)
    {
        NGUITools.SetActive(gameObject, bForward);
    }

    void SetNum(int nNum)
    {
        int nMax = (int)(m_ShopData.uShopProductLimit - GData.PlayerParams.GetShopItemNum(m_ShopData.uShopProductID));
        m_nNum = nNum > nMax ? nMax : nNum < 1 ? 1 : nNum;
        m_Num.text = m_nNum.ToString();
        m_Price.text = (m_ShopData.uShopProductPrice * m_nNum).ToString();
    }

    /// <summary>Buys uCount of the product, unless the player holds less of its currency than their price.</summary>
    public static void Buy(DB_SHOP_ITEM_DATA ShopData, byte cCurrency, uint uCount)
    {
        if (!CheckEnoughCurrency(ShopData.uShopProductPrice * (long)uCount, cCurrency))
            return;
        NetworkTask.PostPacket(new C2M_BuyShopItem { cCurrency = cCurrency, uCount = uCount, uShopID = ShopData.uShopProductID });
    }

    /// <summary>ShopObj.CheckEnoughCurrency's test on a price: false, with the same note (gems: the way to buy
    /// them), when the player holds less of the currency.</summary>
    static bool CheckEnoughCurrency(long lPrice, byte cCurrency)
    {
        FY.PlayerParams p = GData.PlayerParams;
        long lHeld;
        int nNote;
        switch (cCurrency)
        {
            case 1: lHeld = p.GetPoints(); nNote = 0; break;
            case 2: lHeld = p.m_SelfData.nCharms; nNote = 3601; break;
            case 3: lHeld = p.m_MyPvPBattleData.iPvPPoint; nNote = 8229; break;
            case 6: lHeld = p.m_MyPvEBattleData.iPvEPoint; nNote = 8341; break;
            case 9: lHeld = p.m_SelfData.nCasinoCoin; nNote = 10364; break;
            case 10: lHeld = p.GetItemNum(p.m_EventShopSchedule.uCoinItem); nNote = 3828; break;
            default: return true;
        }
        if (lPrice <= lHeld)
            return true;
        if (nNote == 0)
            Oblefen.Tasks.MainTask.m_MainTask.GoToChargePoint();
        else
            MainScreen.SendNote(nNote);
        return false;
    }

    /// <summary>Asks whether to buy one of the product for its price in gems, and buys it on yes.</summary>
    public static void AskToBuy(DB_SHOP_ITEM_DATA ShopData, byte cCurrency)
    {
        string sNumber = string.Format(_STRINGDATA_.GetString(2022), ShopData.uShopProductPrice);
        AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500),
            string.Format(_STRINGDATA_.GetString(4923), sNumber, ShopData.pShopProductName), () => Buy(ShopData, cCurrency, 1));
    }

    /// <summary>
    /// The special product that widens a list, and its button: shown while its limit allows one
    /// more, and asking to buy it.
    /// </summary>
    public static DB_SHOP_ITEM_DATA ShowSlotBtn(uint uProductID, GameObject btn)
    {
        DB_SHOP_ITEM_DATA ShopData = GData.PlayerParams.GetSpecialProduct(uProductID) ?? new DB_SHOP_ITEM_DATA { uShopProductID = uProductID };
        btn.SetActive(GData.PlayerParams.GetShopItemNum(uProductID) < ShopData.uShopProductLimit);
        UIEventListener.Get(btn).onClick = go => AskToBuy(ShopData, (byte)EShoppingType.Special_Shop);
        return ShopData;
    }
}
