using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back button: a stack of the windows opened one from another. Going back closes the
/// window on top and shows again the window it was opened from.
/// </summary>
public class BackKeys : MonoBehaviour
{
    public enum BackBtnType
    {
        NULL,
        MAIN_WND,
        BOSS_FRIEND_WND,
        BOSSFIGHT_CHALLANGE,
        BOSSFIGHTWND,
        BUY_POINT_WND,
        BUY_SHOP_WND,
        CASINO_SHOP,
        CASINO_WND,
        CHARM_SHOP_WND,
        COMBINE_WND,
        COMBINEAFTERCHOICE,
        COMBINECHOICEHERO,
        COMBINECONFIRE,
        COMBINECREATE,
        COMBINEHEROVIEW,
        COMBINEITEM_VIEW,
        DAILY_GIFT_WND,
        DRAW_CARD_ANIM,
        DRAW_CARD_MENU,
        DRAW_CARD_WND,
        DRAW_EQUIP_BUFF_WND,
        DRAW_ITEM_ANIM,
        EQUIP_CHANGE_WND_VER2,
        EQUIP_UPGRADE_WND,
        EQUIP_WND_VER2,
        EVENT_SHOP_WND,
        FRIEND_WND,
        HERO_MELTING_POT_WND,
        ITEM_DATA_WND,
        ITEM_DROP_WND,
        ITEM_MENU,
        MAIL_WND,
        PVE_SHOP_WND,
        PVP_WND_SHOP,
        QUEST_LIST_WND,
        RANDOMSHOP_WND,
        RECOVER_AP_WND,
        SHOP_STREET_WND,
        USE_AP_NUM_WND,
    }

    public static BackKeys self;

    public GameObject m_BackBtn;

    /// <summary>Each entry: the window opened from, then the window opened.</summary>
    readonly List<BackBtnType[]> m_Wnds = new List<BackBtnType[]>();

    void Awake()
    {
        self = this;
    }

    void Start()
    {
        UIEventListener.Get(m_BackBtn).onClick = PlayBack;
    }

    public void AddWnd(BackBtnType parent, BackBtnType child)
    {
        m_Wnds.Add(new BackBtnType[] { parent, child });
    }

    /// <summary>Forgets every window: the main window, the bottom of the stack, is shown.</summary>
    public void Clear()
    {
        m_Wnds.Clear();
    }

    /// <summary>The window the one on top was opened from; NULL when none.</summary>
    public BackBtnType GetParentype()
    {
        return m_Wnds.Count == 0 ? BackBtnType.NULL : m_Wnds[m_Wnds.Count - 1][0];
    }

    public void PlayBack()
    {
        PlayBack(null);
    }

    public void PlayBackFunc()
    {
        PlayBack(null);
    }

    public void PlayBack(GameObject go)
    {
        if (m_Wnds.Count == 0)
            return;
        BackBtnType[] top = m_Wnds[m_Wnds.Count - 1];
        m_Wnds.RemoveAt(m_Wnds.Count - 1);
        GameObject child = Wnd(top[1]);
        if (child != null)
            Destroy(child);
        if (top[0] == BackBtnType.MAIN_WND)
            MainScreen.self.OpenMainWnd();
        else if (Wnd(top[0]) != null)
            Wnd(top[0]).SetActive(true);
    }

    /// <summary>The open window of that kind, or null.</summary>
    static GameObject Wnd(BackBtnType type)
    {
        switch (type)
        {
            case BackBtnType.MAIN_WND: return Obj(GeneralWnd<MainWnd>.m_Self);
            case BackBtnType.BOSS_FRIEND_WND: return Obj(GeneralWnd<BossFriendWnd>.m_Self);
            case BackBtnType.BOSSFIGHTWND: return Obj(GeneralWnd<BossFightWnd>.m_Self);
            case BackBtnType.BUY_POINT_WND: return Obj(GeneralWnd<BuyPointWnd>.m_Self);
            case BackBtnType.BUY_SHOP_WND: return Obj(GeneralWnd<BuyShopWnd>.m_Self);
            case BackBtnType.CASINO_SHOP: return Obj(GeneralWnd<CasinoShopWnd>.m_Self);
            case BackBtnType.CASINO_WND: return Obj(GeneralWnd<CasinoWnd>.m_Self);
            case BackBtnType.CHARM_SHOP_WND: return Obj(GeneralWnd<CharmShopWnd>.m_Self);
            case BackBtnType.DRAW_CARD_ANIM: return Obj(DrawCardAnim.self);
            case BackBtnType.DRAW_EQUIP_BUFF_WND: return Obj(GeneralWnd<DrawEquipBuffWnd>.m_Self);
            case BackBtnType.EVENT_SHOP_WND: return Obj(GeneralWnd<EventShopWnd>.m_Self);
            case BackBtnType.FRIEND_WND: return Obj(MainScreen.self.m_FriendWnd);
            case BackBtnType.HERO_MELTING_POT_WND: return Obj(MainScreen.self.m_MeltingPotWnd);
            case BackBtnType.ITEM_DROP_WND: return Obj(GeneralWnd<ItemDropWnd>.m_Self);
            case BackBtnType.ITEM_MENU: return Obj(GeneralWnd<ItemMenu>.m_Self);
            case BackBtnType.MAIL_WND: return Obj(MainScreen.self.m_MailWnd);
            case BackBtnType.PVE_SHOP_WND: return Obj(GeneralWnd<PvEShopWnd>.m_Self);
            case BackBtnType.PVP_WND_SHOP: return Obj(GeneralWnd<PvPShopWnd>.m_Self);
            case BackBtnType.QUEST_LIST_WND: return Obj(MainScreen.self.m_QuestWndList);
            case BackBtnType.RANDOMSHOP_WND: return Obj(GeneralWnd<RandomShopWnd>.m_Self);
        }
        return null;
    }

    static GameObject Obj(Component wnd)
    {
        return wnd == null ? null : wnd.gameObject;
    }
}
