/*
 * Keeps a stack of parent and child window pairs that AddWnd pushes and each back press unwinds by
 * one pair. PlayBack pops the top pair and destroys the child's window if Wnd finds it open. It
 * then brings back the parent: the main window through MainScreen, a combine view by switching the
 * open combine window, or any other kind by reactivating the object Wnd finds. Wnd reads each kind
 * from its window's static instance or from a MainScreen member, so kinds it has no case for are
 * neither closed nor shown again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back button: a stack of the windows opened one from another. Going back closes the
/// window on top and shows again the window it was opened from.
/// </summary>
public class BackKeys : MonoBehaviour
{
    /// <summary>
    /// Only equality on these values is used, in PlayBack, the combine-view table and Wnd, so their
    /// order carries no meaning.
    /// </summary>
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
        GIVE_PRESENT_WND,
        HERO_MELTING_POT_WND,
        INJECT_SKILL_WND,
        INTERACTIVE_WND,
        ITEM_APPOINT_WND,
        ITEM_DATA_WND,
        ITEM_DROP_WND,
        ITEM_MENU,
        MADEL_COLLECTION_WND,
        MAIL_WND,
        PEACH_TREE_WND,
        PRINCESS_QUEST_WND,
        PVE_SHOP_WND,
        PVP_WND_SHOP,
        QUEST_LIST_WND,
        RANDOMSHOP_WND,
        RECOVER_AP_WND,
        SHOP_STREET_WND,
        SPECIAL_DAILY_GIFT_WND,
        USE_AP_NUM_WND,
        WORKSHOP_WND,
    }

    /// <summary>
    /// Set in Awake, so reads made before then see null.
    /// </summary>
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
        // Duplicate pairs are kept, so pushing the same pair twice takes two back presses to
        // unwind.
        m_Wnds.Add(new BackBtnType[] { parent, child });
    }

    /// <summary>Forgets every window: the main window, the bottom of the stack, is shown.</summary>
    public void Clear()
    {
        // Only the list is emptied; no window is destroyed or shown here.
        m_Wnds.Clear();
    }

    /// <summary>The window the one on top was opened from; NULL when none.</summary>
    public BackBtnType GetParentype()
    {
        // Reads the top without popping it. After AddWnd(MAIN_WND, MAIL_WND) it returns MAIN_WND
        // and the stack still holds that one entry.
        return m_Wnds.Count == 0 ? BackBtnType.NULL : m_Wnds[m_Wnds.Count - 1][0];
    }

    /// <summary>
    /// No-argument entry point for callers that have no GameObject to pass; it behaves like a click
    /// on the back button.
    /// </summary>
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
        // An empty stack makes the button do nothing, so the main window is not reopened from
        // here.
        if (m_Wnds.Count == 0)
            return;
        // The pair is removed before any window is touched, so each press unwinds exactly one
        // entry, even when neither window is found.
        BackBtnType[] top = m_Wnds[m_Wnds.Count - 1];
        m_Wnds.RemoveAt(m_Wnds.Count - 1);
        // If the child window is already gone, Wnd returns null and nothing is destroyed.
        GameObject child = Wnd(top[1]);
        if (child != null)
            Destroy(child);
        // MAIN_WND is checked before the table and Wnd, so the main window opens through
        // MainScreen even when no MainWnd instance exists.
        if (top[0] == BackBtnType.MAIN_WND)
            MainScreen.self.OpenMainWnd();
        else if (g_CombineViews.ContainsKey(top[0]))
        {
            // With the combine window closed, going back to a view does nothing. For the pair
            // (COMBINEITEM_VIEW, COMBINEHEROVIEW), the CombineItemData window is destroyed, and an
            // open CombineWnd switches to ITEMVIEW.
            if (GeneralWnd<CombineWnd>.m_Self != null)
                GeneralWnd<CombineWnd>.m_Self.ChangeCombinType(g_CombineViews[top[0]]);
        }
        else if (Wnd(top[0]) != null)
            Wnd(top[0]).SetActive(true);
    }

    /// <summary>The combine window's views that it goes back to, by the entry it was left from.</summary>
    static readonly Dictionary<BackBtnType, CombineWnd.CombineType> g_CombineViews = new Dictionary<BackBtnType, CombineWnd.CombineType>
    {
        { BackBtnType.COMBINE_WND, CombineWnd.CombineType.MAINSCREEN },
        { BackBtnType.COMBINEITEM_VIEW, CombineWnd.CombineType.ITEMVIEW },
        { BackBtnType.COMBINEHEROVIEW, CombineWnd.CombineType.HEROVIEW },
        { BackBtnType.COMBINEAFTERCHOICE, CombineWnd.CombineType.AFTERCHOICE },
    };

    /// <summary>The open window of that kind, or null. The combine window's views are no windows of
    /// their own: only the window of an item to combine (COMBINEHEROVIEW, opened from the item view)
    /// closes when one is left.</summary>
    static GameObject Wnd(BackBtnType type)
    {
        // Kinds without a case, such as NULL, BOSSFIGHT_CHALLANGE or COMBINEITEM_VIEW, fall
        // through to null.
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
            case BackBtnType.COMBINE_WND: return Obj(GeneralWnd<CombineWnd>.m_Self);
            case BackBtnType.COMBINEHEROVIEW: return Obj(GeneralWnd<CombineItemData>.m_Self);
            // These kinds are read from MainScreen's members instead of a static instance.
            case BackBtnType.DAILY_GIFT_WND: return Obj(MainScreen.self.m_DailyGiftWnd);
            case BackBtnType.DRAW_CARD_ANIM: return Obj(DrawCardAnim.self);
            case BackBtnType.DRAW_CARD_MENU: return Obj(DrawHeroMenuWnd.m_Self);
            case BackBtnType.DRAW_CARD_WND: return Obj(GeneralWnd<DrawCardWnd_New>.m_Self);
            // The animation is reached through the draw-card window, so that window is checked
            // first.
            case BackBtnType.DRAW_ITEM_ANIM: return GeneralWnd<DrawCardWnd_New>.m_Self == null ? null : Obj(GeneralWnd<DrawCardWnd_New>.m_Self.m_DrawItemAnim);
            // Both kinds resolve to the same DrawEquipBuffWnd, so going back from either one
            // closes or shows that one window.
            case BackBtnType.DRAW_EQUIP_BUFF_WND:
            case BackBtnType.EQUIP_CHANGE_WND_VER2: return Obj(GeneralWnd<DrawEquipBuffWnd>.m_Self);
            case BackBtnType.EQUIP_UPGRADE_WND: return Obj(GeneralWnd<EquipUpgradeWnd2>.m_Self);
            case BackBtnType.EQUIP_WND_VER2: return Obj(GeneralWnd<EquipWnd_Ver2>.m_Self);
            case BackBtnType.EVENT_SHOP_WND: return Obj(GeneralWnd<EventShopWnd>.m_Self);
            case BackBtnType.FRIEND_WND: return Obj(MainScreen.self.m_FriendWnd);
            case BackBtnType.GIVE_PRESENT_WND: return Obj(GeneralWnd<GivePresentWnd>.m_Self);
            case BackBtnType.HERO_MELTING_POT_WND: return Obj(MainScreen.self.m_MeltingPotWnd);
            case BackBtnType.INJECT_SKILL_WND: return Obj(GeneralWnd<InjectSkillWnd>.m_Self);
            case BackBtnType.INTERACTIVE_WND: return Obj(GeneralWnd<InteractiveWnd>.m_Self);
            case BackBtnType.ITEM_APPOINT_WND: return Obj(GeneralWnd<ItemAppointWnd>.m_Self);
            case BackBtnType.ITEM_DATA_WND: return Obj(GeneralWnd<ItemDataWnd>.m_Self);
            case BackBtnType.ITEM_DROP_WND: return Obj(GeneralWnd<ItemDropWnd>.m_Self);
            case BackBtnType.ITEM_MENU: return Obj(GeneralWnd<ItemMenu>.m_Self);
            case BackBtnType.MADEL_COLLECTION_WND: return Obj(GeneralWnd<MadelCollectionWnd>.m_Self);
            case BackBtnType.MAIL_WND: return Obj(MainScreen.self.m_MailWnd);
            case BackBtnType.PEACH_TREE_WND: return Obj(GeneralWnd<PeachTreeWnd>.m_Self);
            case BackBtnType.PRINCESS_QUEST_WND: return Obj(GeneralWnd<PrincessQuestWnd>.m_Self);
            case BackBtnType.PVE_SHOP_WND: return Obj(GeneralWnd<PvEShopWnd>.m_Self);
            case BackBtnType.PVP_WND_SHOP: return Obj(GeneralWnd<PvPShopWnd>.m_Self);
            case BackBtnType.QUEST_LIST_WND: return Obj(MainScreen.self.m_QuestWndList);
            case BackBtnType.RANDOMSHOP_WND: return Obj(GeneralWnd<RandomShopWnd>.m_Self);
            case BackBtnType.RECOVER_AP_WND: return Obj(RecoverApWnd.m_Self);
            case BackBtnType.SHOP_STREET_WND: return Obj(GeneralWnd<ShopStreetWnd>.m_Self);
            case BackBtnType.SPECIAL_DAILY_GIFT_WND: return Obj(MainScreen.self.m_SpecialDailyGiftWnd);
            case BackBtnType.USE_AP_NUM_WND: return Obj(GeneralWnd<UseAPNumWnd>.m_Self);
            case BackBtnType.WORKSHOP_WND: return Obj(GeneralWnd<WorkShopWnd>.m_Self);
        }
        return null;
    }

    /// <summary>
    /// Unity's overloaded == also treats a destroyed component as null, so a window that has
    /// already closed yields null here.
    /// </summary>
    static GameObject Obj(Component wnd)
    {
        return wnd == null ? null : wnd.gameObject;
    }
}
