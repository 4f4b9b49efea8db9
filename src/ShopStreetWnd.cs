/*
 * Runs the shop street hub window from which each shop is opened. Start wires its buttons to
 * MainScreen data requests and draw-card or point-purchase windows. It also shows each shop button
 * according to system switch flags, player level, random-shop close time or event schedule, and
 * moves the divider lines to fit. Each Open*ShopWnd method follows the same order: it registers a
 * back-key step from this hub to the shop, creates the shop window under MainScreen 100 units
 * nearer in z, shows it with the given product rows, and hides this hub. The random shop adds
 * checks for its flag and close time and replaces any existing instance.
 */
using UnityEngine;
using TELRELIN.GameData;
using Oblefen;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN;

public class ShopStreetWnd : GeneralWnd<ShopStreetWnd>
{
	public GameObject m_DrawCardBtn;
	public GameObject m_BuyPointBtn;
	public GameObject m_BuyShopBtn;
	public GameObject m_CharmShopBtn;
	public GameObject m_PVPShopBtn;
	public GameObject m_PVEShopBtn;
    public GameObject m_RandomShopBtn;
    public GameObject m_CasinoShopBtn;
    public GameObject m_EventShopBtn;
    public Transform m_RightLine;
    public Transform m_LeftLine;
    void Start()
    {
        UIEventListener.Get(m_DrawCardBtn).onClick += OpenDrawCardWnd;
        UIEventListener.Get(m_BuyPointBtn).onClick += OpenBuyPointWnd;
        UIEventListener.Get(m_BuyShopBtn).onClick += MainScreen.self.GetPointShopData;
        UIEventListener.Get(m_CharmShopBtn).onClick += MainScreen.self.GetCharmShopData;
        UIEventListener.Get(m_PVPShopBtn).onClick += MainScreen.self.GetPVPShopData;
        UIEventListener.Get(m_PVEShopBtn).onClick += MainScreen.self.GetPVEShopData;
        UIEventListener.Get(m_RandomShopBtn).onClick += MainScreen.self.GetRandomShopData;
        UIEventListener.Get(m_CasinoShopBtn).onClick += MainScreen.self.GetCasinoShopData;
        UIEventListener.Get(m_EventShopBtn).onClick += MainScreen.self.GetEventShopData;

        m_BuyPointBtn.SetActive(GData.PlayerParams.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_POINT_AVAILABLE));
        m_CharmShopBtn.SetActive(GData.PlayerParams.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_CHARM_AVAILABLE));
        // PvP needs its switch flag and level 10 or higher, and PvE needs its flag and level 30 or
        // higher.
        m_PVPShopBtn.SetActive(GData.PlayerParams.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_PVP_AVAILABLE) && GData.PlayerParams.m_SelfData.nLevel >= 10);
        m_PVEShopBtn.SetActive(GData.PlayerParams.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_PVE_AVAILABLE) && GData.PlayerParams.m_SelfData.nLevel >= 30);
        m_CasinoShopBtn.SetActive(GData.PlayerParams.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_CASINO_AVAILABLE));
        // The random shop button stays visible while its close time is at or after the current
        // server time in ticks.
        m_RandomShopBtn.SetActive(GData.PlayerParams.m_DBShopFlag.lCloseTime >= GData.PlayerParams.GetServerTimeTicks());
        m_EventShopBtn.SetActive(GData.PlayerParams.m_EventShopSchedule != null);
        // Each divider sits at y -90 when the button above it is shown and at -230 otherwise. The
        // left divider follows the event button and the right follows the casino button.
        // activeInHierarchy already reflects the SetActive calls just made.
        m_LeftLine.localPosition = new Vector3(m_LeftLine.localPosition.x, m_EventShopBtn.activeInHierarchy ? -90 : -230, m_LeftLine.localPosition.z);
        m_RightLine.localPosition = new Vector3(m_RightLine.localPosition.x, m_CasinoShopBtn.activeInHierarchy ? -90 : -230, m_RightLine.localPosition.z);
    }
    /// <summary>
    /// Showing plays a sound and switches the shared title and background before activating. Both
    /// branches check activeSelf so a repeat call does not toggle the object again.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            GData.soundManager.PlayLvUpTake();
            MainScreen.self.ChangeTitleAndBg("ShopStreet_BG","ui10");
            if (gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            if (gameObject.activeSelf == true)
            {
                gameObject.SetActive(false);
            }
        }
    }
	public void OpenDrawCardWnd(GameObject go)
	{
		MainScreen.self.OpenDrawCardWnd(DrawCardWnd_New.OpenType.CloseShopStreetWnd, true,0);
	}
    /// <summary>
    /// Registering the back key first means the back button returns from the buy shop to this hub,
    /// which the last line hides.
    /// </summary>
    public void OpenBuyShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.BUY_SHOP_WND);
        BuyShopWnd.Create("BuyShopWnd", "ResGUI/ShopWnd/");
        BuyShopWnd.m_Self.transform.parent = MainScreen.self.transform;
        BuyShopWnd.m_Self.transform.position = MainScreen.self.transform.position + new Vector3(0, 0, -100);
        NGUITools.SetActive(BuyShopWnd.m_Self.gameObject, true);
        BuyShopWnd.m_Self.ObjShow(true, aProductDatas);
        GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
    }
    public void OpenCharmShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.CHARM_SHOP_WND);
        CharmShopWnd.Create("CharmShopWnd", "ResGUI/CharmShopWnd/");
        CharmShopWnd.m_Self.transform.parent = MainScreen.self.transform;
        CharmShopWnd.m_Self.transform.position = MainScreen.self.transform.position + new Vector3(0, 0, -100);
        NGUITools.SetActive(CharmShopWnd.m_Self.gameObject, true);
        CharmShopWnd.m_Self.ObjShow(true, aProductDatas);
        GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
    }
    public void OpenPVPShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.PVP_WND_SHOP);
        PvPShopWnd.Create("PvPShopWnd", "ResGUI/MapWnd/");
        PvPShopWnd.m_Self.transform.parent = MainScreen.self.transform;
        PvPShopWnd.m_Self.transform.position = MainScreen.self.transform.position + new Vector3(0, 0, -100);
        NGUITools.SetActive(PvPShopWnd.m_Self.gameObject, true);
        PvPShopWnd.m_Self.ObjShow(true, aProductDatas);
        GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
    }
    public void OpenPVEShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.PVE_SHOP_WND);
        PvEShopWnd.Create("PvEShopWnd", "ResGUI/MapWnd/");
        PvEShopWnd.m_Self.transform.parent = MainScreen.self.transform;
        PvEShopWnd.m_Self.transform.position = MainScreen.self.transform.position + new Vector3(0, 0, -100);
        NGUITools.SetActive(PvEShopWnd.m_Self.gameObject, true);
        PvEShopWnd.m_Self.ObjShow(true, aProductDatas);
        GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
    }
    public void OpenCasinoShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.CASINO_SHOP);
        CasinoShopWnd.Create("CasinoShopWnd", "ResGUI/CasinoWnd/");
        CasinoShopWnd.m_Self.transform.parent = MainScreen.self.transform;
        CasinoShopWnd.m_Self.transform.position = MainScreen.self.transform.position + new Vector3(0, 0, -100);
        NGUITools.SetActive(CasinoShopWnd.m_Self.gameObject, true);
        CasinoShopWnd.m_Self.ObjShow(true, aProductDatas);
        GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
    }
    public void OpenEventShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.EVENT_SHOP_WND);
        EventShopWnd.Create("EventShopWnd", "ResGUI/ShopWnd/");
        EventShopWnd.m_Self.transform.parent = MainScreen.self.transform;
        EventShopWnd.m_Self.transform.position = MainScreen.self.transform.position + new Vector3(0, 0, -100);
        NGUITools.SetActive(EventShopWnd.m_Self.gameObject, true);
        EventShopWnd.m_Self.ObjShow(true, aProductDatas);
        GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
    }
    /// <summary>
    /// Two gates come before the random shop opens. A lGetFlag of 31 shows message 3705, and a
    /// close time already passed shows message 3702. Both alerts lead back to the main window and
    /// stop here.
    /// </summary>
    public void OpenRandomShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        if (GData.PlayerParams.m_DBShopFlag.lGetFlag == 31)
        {
            string message = string.Format(_STRINGDATA_.GetString(3705), _STRINGDATA_.GetString(3701));
            // The stored alert reference is cleared so that AlertWnd.Create is called with no
            // prior instance recorded.
            GeneralWnd<AlertWnd>.m_Self = null;
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), message, MainScreen.self.OpenMainWnd);
            return;
        }
        
        if (GData.PlayerParams.m_DBShopFlag.lCloseTime < GData.PlayerParams.GetServerTimeTicks())
        {
            string message = string.Format(_STRINGDATA_.GetString(3702), _STRINGDATA_.GetString(3701));
            GeneralWnd<AlertWnd>.m_Self = null;
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), message, MainScreen.self.OpenMainWnd);
            return;
        }
		// The back-key step is added only when no random shop exists, so reopening does not push a
		// duplicate entry.
		if(RandomShopWnd.m_Self == null)
        	MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.RANDOMSHOP_WND);
		// An existing instance is destroyed immediately, within this call, before a fresh one is
		// created with the new product rows.
		if(RandomShopWnd.m_Self != null)
			DestroyImmediate(RandomShopWnd.m_Self.gameObject);
		RandomShopWnd.Create("RandomShopWnd", "ResGUI/RandomShopWnd/");
        RandomShopWnd.m_Self.transform.parent = MainScreen.self.transform;
        RandomShopWnd.m_Self.transform.position = MainScreen.self.transform.position + new Vector3(0, 0, -100);
        NGUITools.SetActive(RandomShopWnd.m_Self.gameObject, true);
        RandomShopWnd.m_Self.ObjShow(true, aProductDatas);
        GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
    }
    public void OpenBuyPointWnd(GameObject go)
    {
        MainScreen.self.CreateAndOpenBuyPointWnd();
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.BUY_POINT_WND);
        // The hub is hidden only when it still exists; the point window and back key are set up
        // either way.
        if (GeneralWnd<ShopStreetWnd>.m_Self != null)
            GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
    }
}
