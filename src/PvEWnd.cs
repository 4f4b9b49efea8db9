using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The PvE window: the player's PvE points, the battle button (the party's PvE battle) and the
/// bonus button, which opens the PvE shop on its products.
/// </summary>
public class PvEWnd : GeneralWnd<PvEWnd>
{
    public UILabel m_PvEPointLabel;
    public GameObject m_BonusBtn;
    public GameObject m_BattleBtn;

    void Start()
    {
        UIEventListener.Get(m_BattleBtn).onClick = go => MainScreen.self.BeforeOpenPvEBattleWnd(BattleWnd.Party());
        UIEventListener.Get(m_BonusBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)EShoppingType.PvE_Shop });
    }

    public void OnBonus(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.NULL, BackKeys.BackBtnType.PVE_SHOP_WND);
        GeneralWnd<PvEShopWnd>.Create("PvEShopWnd", "ResGUI/MapWnd/").ObjShow(true, aProductDatas);
    }
}
