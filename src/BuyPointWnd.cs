using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// The store's gem packages (the _IAB_ table). A package is bought from the phone's store through
/// FY.Native; the server credits the gems once the store's receipt reaches it (M2C_InAppBilling). In JP
/// the server is asked first (C2M_JPBillingCheckConnect), and its answer buys the package chosen.
/// </summary>
public class BuyPointWnd : GeneralWnd<BuyPointWnd>
{
    /// <summary>A purchase asked of the store: the package and the store's token for it.</summary>
    public class InAppBilling
    {
        public string pProduct;
        public string pToken;
    }

    /// <summary>A purchase the store has charged and the server has not credited yet.</summary>
    public class BuyPointData : InAppBilling
    {
    }

    /// <summary>The purchases asked of the store in this session.</summary>
    public static List<InAppBilling> m_Iabs = new List<InAppBilling>();

    public UIGrid m_BuyBtnList;
    public UILabel m_PointNum;

    private string m_pProduct;

    void Start()
    {
        CreateBuyBtn();
        UpdatePurchaseState();
    }

    public void CreateBuyBtn()
    {
        ListItemObj.Clear(m_BuyBtnList);
        foreach (_IAB_ iab in _IAB_.GetDataList())
        {
            string pProduct = iab.pProduct;
            UIEventListener.Get(ListItemObj.Create(m_BuyBtnList, pProduct, _STRINGDATA_.GetString(75)).gameObject).onClick = go =>
            {
                m_pProduct = pProduct;
                if (GData.CheckCountry_JP()) NetworkTask.PostPacket(new C2M_JPBillingCheckConnect());
                else GoAskToBuy();
            };
        }
    }

    /// <summary>Shows the gems the player has.</summary>
    public void UpdatePurchaseState()
    {
        m_PointNum.text = GData.PlayerParams.GetPoints().ToString();
    }

    /// <summary>Records the purchase of the chosen package under a new token, kept until the server
    /// credits it (M2C_InAppBilling), and asks the store to charge for it.</summary>
    public void GoAskToBuy()
    {
        BuyPointData data = new BuyPointData { pProduct = m_pProduct, pToken = System.Guid.NewGuid().ToString("N") };
        m_Iabs.Add(data);
        List<BuyPointData> uncash = new List<BuyPointData>(GData.PlayerParams.m_UnCashData.Values) { data };
        GData.PlayerParams.UpdateUnCashData(uncash);
        FY.Native.AskToBuy(data.pProduct, data.pToken);
    }
}
