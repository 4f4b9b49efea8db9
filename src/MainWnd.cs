/*
 * Wires every menu button once, in Start, to one of three kinds of handler. Some post a request
 * packet to the server and open nothing themselves. Some call a MainScreen opener directly. The
 * rest go through Open, which pushes a back-key entry before calling the opener. Start also reads
 * the static login flags: the special daily gift button's visibility is decided there, and if
 * m_bShowDailyGiftWnd is set, the daily gift request goes out at once, as if its button had been
 * pressed.
 */
using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The main menu: one button for each screen the player reaches from it. A screen opened here
/// goes on the back key's stack, so going back returns to this menu.
/// </summary>
public class MainWnd : GeneralWnd<MainWnd>
{
    /// <summary>What the login said to show: the day's first gift windows.</summary>
    public static bool m_bShowDailyGiftWnd;
    /// <summary>
    /// Like the other login flags, these are set from outside this class; of the four, only
    /// m_bShowDailyGiftWnd is read here, and only in Start.
    /// </summary>
    public static bool m_bShowWeeklyGiftWnd;
    public static bool m_bShowSpDailyGiftWnd;
    public static bool m_bShowNewHandDailylGiftWnd;
    /// <summary>Days since the player last logged in.</summary>
    public static int m_nUnloginDay;

    /// <summary>
    /// Each of these buttons gets exactly one click handler in Start; the handlers are not rewired
    /// later in this class.
    /// </summary>
    public GameObject m_MapBtn;
    public GameObject m_FriendBtn;
    public GameObject m_MailBtn;
    public GameObject m_MsgBoardBtn;
    public GameObject m_QuestBtn;
    public GameObject m_ItemBtn;
    public GameObject m_MeltingPotBtn;
    public GameObject m_GuildBtn;
    public GameObject m_BossFightBtn;
    public GameObject m_HitWallBtn;
    public GameObject m_PointCollectionBtn;
    public GameObject m_ImmediateBtn;
    public GameObject m_ActivityMapBtn;
    public GameObject m_PvPBtn;
    public GameObject m_RankingBtn;
    public GameObject m_CasinoBtn;
    public GameObject m_DailyGiftBtn;
    public GameObject m_GiftBoxBtn;
    public GameObject m_ShopBtn;
    public GameObject m_RandomShopBtn;
    public GameObject m_ShopStreetBtn;
    public GameObject m_CombineBtn;
    public GameObject m_EquipBtn;
    public GameObject m_InteractiveBtn;
    public GameObject m_MadelCollectionBtn;
    public GameObject m_PrincessQuestBtn;
    public GameObject m_WorkShopBtn;
    public GameObject m_PeachTreeBtn;
    public GameObject m_SpDailyGiftBtn;

    void Start()
    {
        // A method group taking the clicked GameObject: no back-key entry is pushed for the map,
        // unlike the buttons routed through Open.
        UIEventListener.Get(m_MapBtn).onClick = MainScreen.self.OpenMapWnd;
        UIEventListener.Get(m_FriendBtn).onClick = go => Open(BackKeys.BackBtnType.FRIEND_WND, () => MainScreen.self.OpenFindFriendWnd(FriendWnd.WndType.FRIEND_MENU));
        UIEventListener.Get(m_MailBtn).onClick = go => MainScreen.self.OpenMailWnd();
        // Posts a C2M_UpdateMsgDatas with no pMsg set, whereas MsgBoardWnd's send button sets pMsg
        // from its input.
        UIEventListener.Get(m_MsgBoardBtn).onClick = go => NetworkTask.PostPacket(new C2M_UpdateMsgDatas());
        UIEventListener.Get(m_QuestBtn).onClick = go => Open(BackKeys.BackBtnType.QUEST_LIST_WND, () => MainScreen.self.OpenQuestListWnd());
        UIEventListener.Get(m_ItemBtn).onClick = go => Open(BackKeys.BackBtnType.ITEM_MENU, () => MainScreen.self.OpenItemMenuWnd());
        UIEventListener.Get(m_MeltingPotBtn).onClick = go => Open(BackKeys.BackBtnType.HERO_MELTING_POT_WND, () => MainScreen.self.OpenMeltingPotWnd());
        UIEventListener.Get(m_GuildBtn).onClick = go => NetworkTask.PostPacket(new C2M_EnterGuild());
        UIEventListener.Get(m_BossFightBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetBossFightData());
        UIEventListener.Get(m_HitWallBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetHitWallData());
        UIEventListener.Get(m_PointCollectionBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetPointCollection());
        UIEventListener.Get(m_ImmediateBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetImmediateData());
        UIEventListener.Get(m_ActivityMapBtn).onClick = MainScreen.self.OpenActivityMapWnd;
        UIEventListener.Get(m_PvPBtn).onClick = MainScreen.self.OpenPvPWnd;
        UIEventListener.Get(m_RankingBtn).onClick = MainScreen.self.OpenRankingBoardWnd;
        UIEventListener.Get(m_CasinoBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetCasinoGamblerData());
        // The static GetDailyGift serves both as this click handler and as the login path in
        // Start.
        UIEventListener.Get(m_DailyGiftBtn).onClick = GetDailyGift;
        UIEventListener.Get(m_GiftBoxBtn).onClick = go => NetworkTask.PostPacket(new C2M_LoadGiftBoxList());
        UIEventListener.Get(m_ShopBtn).onClick = MainScreen.self.GetPointShopData;
        UIEventListener.Get(m_RandomShopBtn).onClick = MainScreen.self.GetRandomShopData;
        UIEventListener.Get(m_ShopStreetBtn).onClick = go => Open(BackKeys.BackBtnType.SHOP_STREET_WND, () => MainScreen.self.OpenShopStreetWnd());
        UIEventListener.Get(m_CombineBtn).onClick = go => Open(BackKeys.BackBtnType.COMBINE_WND, () => MainScreen.self.OpenCombineWnd());
        UIEventListener.Get(m_EquipBtn).onClick = go => Open(BackKeys.BackBtnType.EQUIP_WND_VER2, () => MainScreen.self.OpenEquipWnd());
        UIEventListener.Get(m_InteractiveBtn).onClick = go => Open(BackKeys.BackBtnType.INTERACTIVE_WND, () => MainScreen.self.OpenInteractiveWnd());
        UIEventListener.Get(m_MadelCollectionBtn).onClick = go => Open(BackKeys.BackBtnType.MADEL_COLLECTION_WND, () => MainScreen.self.OpenMadelCollectionWnd());
        UIEventListener.Get(m_PrincessQuestBtn).onClick = go => Open(BackKeys.BackBtnType.PRINCESS_QUEST_WND, () => MainScreen.self.OpenPrincessQuestWnd());
        UIEventListener.Get(m_WorkShopBtn).onClick = go => Open(BackKeys.BackBtnType.WORKSHOP_WND, () => MainScreen.self.OpenWorkShopWnd());
        UIEventListener.Get(m_PeachTreeBtn).onClick = go => Open(BackKeys.BackBtnType.PEACH_TREE_WND, () => MainScreen.self.OpenPeachTreeWnd());
        UIEventListener.Get(m_SpDailyGiftBtn).onClick = go => Open(BackKeys.BackBtnType.SPECIAL_DAILY_GIFT_WND, () => MainScreen.self.OpenSpecialDailyGiftWnd());
        // Shown only when the special daily schedule has at least one entry; this is checked once
        // here and not refreshed later in this class.
        m_SpDailyGiftBtn.SetActive(GData.PlayerParams.m_SpecialDailySchedule.Length > 0);
        // Start runs once per window, so the login flag is honoured only when the menu is first
        // built; null stands in for the clicked object, which GetDailyGift ignores.
        if (m_bShowDailyGiftWnd)
            GetDailyGift(null);
    }

    /// <summary>Opens a screen on top of this menu: going back returns here.</summary>
    static void Open(BackKeys.BackBtnType type, System.Action open)
    {
        // The MAIN_WND-to-type pair is added before the opener runs, so the entry is already in
        // place when the new window opens.
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.MAIN_WND, type);
        open();
    }

    static void GetDailyGift(GameObject go)
    {
        // The refresh packet is posted only from the callback handed to GetSpecialProducts, so it
        // goes out after that call's own work; the clicked object is not used.
        MainScreen.GetSpecialProducts(() => NetworkTask.PostPacket(new C2M_RefreshDailyGift()));
    }
}
