using System;
using System.Collections;
using UnityEngine;
using FY.Battle;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The main screen: the player's info at the top, the menus, the screen's parts set in its
/// prefab, and the openers of the screens the game reaches from it. self is the one shown.
/// </summary>
public class MainScreen : MonoBehaviour
{
    public static MainScreen self;

    const float MENU_SLIDE_TIME = 0.2f;

    public GameObject m_TopMenu;
    public GameObject m_BtmMenu;
    public GameObject m_SceenObj;
    public GameObject m_Rename;
    public UILabel m_PlayerName;
    public UILabel m_LevelLabel;
    public UILabel m_MoneyLabel;
    public UILabel m_PointLabel;
    public UILabel m_APLabel;
    public UISprite m_BG;
    public UISprite m_MainHeroPic;
    public BackKeys m_BackKeys;
    public MenuBottoms m_MenuBottoms;
    public MenuTitle m_MenuTitle;
    public AnnounceWnd m_AnnounceWnd;
    public AdvantureWnd m_AdvantureWnd;
    public ChangeMainHeroWnd m_ChangeMainHeroWnd;
    public EventBookWnd m_EventBookWnd;
    public HeroWnd m_HeroWnd;
    public MailWnd m_MailWnd;
    public MarqueeWnd m_MarqueeWnd;
    public Vector3 m_TalkWndLocPos;

    [NonSerialized] public BattleWnd m_BattleWnd;
    [NonSerialized] public FriendWnd m_FriendWnd;
    [NonSerialized] public HeroMeltingPotWnd m_MeltingPotWnd;
    [NonSerialized] public QuestWndList m_QuestWndList;
    [NonSerialized] public InputNameWnd m_InputNameWnd;
    [NonSerialized] public NewHandWnd m_NewHandWnd;
    [NonSerialized] public DailyGiftWnd m_DailyGiftWnd;
    [NonSerialized] public SpecialDailyGiftWnd m_SpecialDailyGiftWnd;
    [NonSerialized] public TalkWnd m_TalkWnd;

    /// <summary>Set when quest progress may have changed; the next quest data refreshes the event window.</summary>
    public bool m_bUpdateQuestData;
    public int m_GuildApplyNum;
    public int m_NoReadGuildMsgCount;
    /// <summary>The map being entered, whose AP cost the AP windows show; the first map until one is entered.</summary>
    public uint m_uNowMap = 1;
    public DB_SERVERSET_DATA[] m_ServerSet;

    void Awake()
    {
        self = this;
    }

    void Start()
    {
        UIEventListener.Get(m_Rename).onClick = OpenInputNameWnd;
        UIEventListener.Get(m_APLabel.gameObject).onClick = go => OpenRecoverApWnd(gameObject, new Vector3(0, 0, GData.DEPTH_POPUP3), BackKeys.BackBtnType.NULL, true);
    }

    public void RefreshPlayerInfo()
    {
        PlayerDBData data = GData.PlayerParams.m_SelfData;
        int nAPLimit = GData.PlayerParams.GetApLimit();
        m_PlayerName.text = data.pName;
        m_LevelLabel.text = data.nLevel.ToString();
        m_MoneyLabel.text = data.nMoney.ToString();
        m_PointLabel.text = GData.PlayerParams.GetPoints().ToString();
        m_APLabel.text = GData.PlayerParams.GetAP(GData.PlayerParams.GetServerTimeTicks(), nAPLimit) + "/" + nAPLimit;
        // Flag bit 61 is the free rename; the JP build renames in the change-main-hero window.
        m_Rename.SetActive(!GData.CheckCountry_JP() && (data.lFlag & (1L << 61)) != 0);
        if (m_HeroWnd != null)
            m_HeroWnd.m_HeroSelectWnd2.ReFreshUIData();
    }

    public void ChangeTitleAndBg(string pBG, string pAtlas)
    {
        m_BG.LoadAndSetIconExbyAtlas(pBG, pAtlas);
    }

    /// <summary>The hero made the main hero in the player's page; 0 while none is.</summary>
    long m_lMainHeroID;

    /// <summary>The main hero: the one made so in the player's page, else the party's leader; null with neither.</summary>
    public DB_HERO_DATA GetMainHero()
    {
        long[] party = GData.PlayerParams.m_Party;
        return GData.PlayerParams.GetHeroDataBylUniqID(m_lMainHeroID) ?? (party.Length == 0 ? null : GData.PlayerParams.GetHeroDataBylUniqID(party[0]));
    }

    /// <summary>The server accepted the hero chosen in the player's page: it is the main hero, and its picture shows.</summary>
    public IEnumerator SetMainHeroPic()
    {
        if (m_ChangeMainHeroWnd != null)
            m_lMainHeroID = m_ChangeMainHeroWnd.m_lChosenID;
        DB_HERO_DATA hero = GetMainHero();
        if (hero != null)
        {
            ProtoHero proto = new ProtoHero(hero);
            m_MainHeroPic.LoadAndSetIconExbyCharaPic(GData.PlayerParams.GetCharaPic(proto.uXID, proto.bAwakeSet));
        }
        yield return null;
    }

    /// <summary>The reply carries no data: the counts are the player's own, now up to date.</summary>
    public void UpdateCount(M2C_GetCountByBtnMenuWnd recvparam)
    {
        m_MenuBottoms.UpdateCount();
    }

    public void UpdateEventWnd()
    {
        if (GeneralWnd<EventWnd>.m_Self != null)
            GeneralWnd<EventWnd>.m_Self.Init();
    }

    public static void SendNote(int nStringID)
    {
        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString((uint)nStringID), null, false);
    }

    /// <summary>Before a battle the bag must have room for what it drops.</summary>
    public void BeforeBattleCheckGiftItem()
    {
        GData.PlayerParams.CheckItemFullTip();
    }

    #region Main window
    public void OpenMainWnd()
    {
        m_BackKeys.Clear();
        if (GeneralWnd<MainWnd>.m_Self == null)
            GeneralWnd<MainWnd>.Create("MainWnd", "ResGUI/MainWnd/");
    }

    public void OpenMainWnd(GameObject go)
    {
        OpenMainWnd();
    }

    void OpenInputNameWnd(GameObject go)
    {
        m_InputNameWnd = Load(m_InputNameWnd, "InputNameWnd");
    }

    /// <summary>The window of that kind, opened from its prefab unless it is open; the main window closes.</summary>
    static T Open<T>(string pName, string pFolder = null) where T : GeneralWnd<T>
    {
        GeneralWnd<MainWnd>.DestroyWnd();
        return GeneralWnd<T>.m_Self != null ? GeneralWnd<T>.m_Self : GeneralWnd<T>.Create(pName, pFolder ?? "ResGUI/" + pName + "/");
    }

    /// <summary>The open window, or the window of that kind made from its prefab over the main screen; the main window closes.</summary>
    T Load<T>(T wnd, string pName, string pFolder = null) where T : MonoBehaviour
    {
        GeneralWnd<MainWnd>.DestroyWnd();
        if (wnd != null)
            return wnd;
        GameObject go = GData.dataLoadManager.LoadObject(pName, pFolder ?? "ResGUI/" + pName + "/");
        go.transform.parent = transform;
        NGUITools.SetActive(go, true);
        return go.GetComponent<T>();
    }
    #endregion

    #region Shops: each request's reply opens the shop
    public void GetPointShopData(GameObject go) { GetShopData(EShoppingType.PointShop); }

    public void GetCharmShopData(GameObject go) { GetShopData(EShoppingType.Charm_Shop); }

    public void GetPVPShopData(GameObject go) { GetShopData(EShoppingType.PvP_Shop); }

    public void GetPVEShopData(GameObject go) { GetShopData(EShoppingType.PvE_Shop); }

    public void GetCasinoShopData(GameObject go) { GetShopData(EShoppingType.Casino_Shop); }

    public void GetEventShopData(GameObject go) { GetShopData(EShoppingType.CoinItem_Shop); }

    public void GetRandomShopData(GameObject go) { GetShopData(EShoppingType.Random_Shop); }

    public void GetRandomShopData() { GetShopData(EShoppingType.Random_Shop); }

    static void GetShopData(EShoppingType type)
    {
        NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)type });
    }

    /// <summary>Asks for the special shop's products, which the daily gift and AP windows read, then goes on.</summary>
    public static void GetSpecialProducts(Action next)
    {
        NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)EShoppingType.Special_Shop }, (bReplied, param) => next());
    }

    public void CreateBuyShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        Open<BuyShopWnd>("BuyShopWnd", "ResGUI/ShopWnd/").ObjShow(true, aProductDatas);
    }

    public void OpenRandomShopWnd(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        Open<RandomShopWnd>("RandomShopWnd").ObjShow(true, aProductDatas);
    }

    public void CreateAndOpenBuyPointWnd()
    {
        Open<BuyPointWnd>("BuyPointWnd");
    }

    public void OpenBuyShopHeroWnd()
    {
        Open<BuyShopheroData>("BuyShopheroData");
    }

    public void OpenShopStreetWnd()
    {
        Open<ShopStreetWnd>("ShopStreetWnd").ObjShow(true);
    }

    /// <summary>Asks for the draws on offer; the reply opens the draw window on the draw nCenterID
    /// (OpenDrawCardWndNew). Every caller passes bFlag true: what false asks for is not known.</summary>
    public void OpenDrawCardWnd(DrawCardWnd_New.OpenType type, bool bFlag, int nCenterID)
    {
        DrawCardWnd_New.g_OpenType = type;
        DrawCardWnd_New.g_CenterIndex = nCenterID;
        NetworkTask.PostPacket(new C2M_GetDrawcardSchedule());
    }

    /// <summary>The draw window on the draws on offer. Asked from the shop street (g_OpenType), it
    /// takes the street's place until it is closed; else it opens over what is open.</summary>
    public void OpenDrawCardWndNew(M2C_GetDrawcardSchedule recvparam)
    {
        if (GeneralWnd<DrawCardWnd_New>.m_Self == null)
        {
            if (DrawCardWnd_New.g_OpenType == DrawCardWnd_New.OpenType.CloseShopStreetWnd && GeneralWnd<ShopStreetWnd>.m_Self != null)
            {
                GeneralWnd<ShopStreetWnd>.m_Self.ObjShow(false);
                m_BackKeys.AddWnd(BackKeys.BackBtnType.SHOP_STREET_WND, BackKeys.BackBtnType.DRAW_CARD_WND);
            }
            else
                m_BackKeys.AddWnd(BackKeys.BackBtnType.NULL, BackKeys.BackBtnType.DRAW_CARD_WND);
            GeneralWnd<DrawCardWnd_New>.Create("DrawCardWnd_New", "ResGUI/ShopWnd/");
        }
        GeneralWnd<DrawCardWnd_New>.m_Self.SetData(recvparam);
    }
    #endregion

    #region Daily gifts
    /// <summary>The daily gift window over what is open, the gift data just refreshed.</summary>
    public void OpenDailyGiftWnd()
    {
        m_DailyGiftWnd = GData.dataLoadManager.LoadObject("DailyGiftWnd", "ResGUI/DailyGiftWnd/").GetComponent<DailyGiftWnd>();
        m_DailyGiftWnd.transform.parent = transform;
        m_DailyGiftWnd.AfterRefreshDailyGift();
    }

    /// <summary>The gifts of the first special daily gift schedule.</summary>
    public void OpenSpecialDailyGiftWnd()
    {
        m_SpecialDailyGiftWnd = Load(m_SpecialDailyGiftWnd, "SpecialDailyGiftWnd", "ResGUI/DailyGiftWnd/");
        m_SpecialDailyGiftWnd.SetDailyGiftWnd(GData.PlayerParams.m_SpecialDailySchedule[0]);
    }
    #endregion

    #region Battles: the screen's parts hide while the battle window is shown
    BattleWnd OpenBattleWnd()
    {
        m_SceenObj.SetActive(false);
        m_TopMenu.SetActive(false);
        m_BtmMenu.SetActive(false);
        m_BattleWnd = Open<BattleWnd>("BattleWnd");
        return m_BattleWnd;
    }

    public void BeforeOpenBattleWnd(DB_HERO_DATA[] aRightHeros, uint uMapID, float fDropRateBonus, uint[] uTechDataIDs,
                                    DB_ITEM_DATA[] aWaveItems, int nSeed, long lBattleStartTime)
    {
        OpenBattleWnd().Init(aRightHeros, uMapID, fDropRateBonus, uTechDataIDs, aWaveItems, nSeed, lBattleStartTime);
    }

    public void BeforeOpenBossFightBattleWnd(CHero[] aHeros, uint uMapID, int nSeed, uint[] uTechDataIDs, DB_BOSSFIGHT_DATA bossData)
    {
        OpenBattleWnd().Init(aHeros, uMapID, nSeed, uTechDataIDs, bossData);
    }

    public void BeforeOpenChallengeBattleWnd(CHero[] aHeros, int nSeed, uint[] uTechDataIDs, DB_CHALLENGE_MAP_DATA mapData)
    {
        OpenBattleWnd().Init(aHeros, nSeed, uTechDataIDs, mapData);
    }

    public void BeforeOpenGuildBattleWnd(CHero[] aHeros, uint uMapID, float fDropRateBonus, int nSeed, uint[] uTechDataIDs,
                                         DB_ITEM_DATA[] aWaveItems)
    {
        OpenBattleWnd().Init(aHeros, uMapID, fDropRateBonus, nSeed, uTechDataIDs, aWaveItems);
    }

    public void BeforeOpenHitWallBattleWnd(CHero[] aHeros, uint uMapID, int nSeed, uint[] uTechDataIDs, DB_HITWALL_DATA wallData)
    {
        OpenBattleWnd().Init(aHeros, uMapID, nSeed, uTechDataIDs, wallData);
    }

    public void BeforeOpenPvEBattleWnd(DB_HERO_DATA[] aParty)
    {
        OpenBattleWnd().Init(aParty);
    }

    public void BeforeOpenPointCollectionBattleWnd(CHero[] aOffHeros, CHero[] aDefHeros, uint[] uTechDataIDs, int nSeed)
    {
        OpenBattleWnd().Init(aOffHeros, aDefHeros, uTechDataIDs, nSeed);
    }

    public void BeforeOpenTrainingBattleWnd(CHero[] aAllyHeros, CHero[] aEnemyHeros, int nSeed)
    {
        OpenBattleWnd().Init(aAllyHeros, aEnemyHeros, nSeed);
    }
    #endregion

    #region Activities
    public void OpenMapWnd(GameObject go = null)
    {
        Open<MapWnd2>("MapWnd2");
    }

    public void OpenActivityMapWnd(GameObject go = null)
    {
        Open<ActivityMapWnd>("ActivityMapWnd");
    }

    public void OpenBossFightWnd(int iMyRank, int iGuildRank, RANKING_DATA champion, string pChampionTalk)
    {
        Open<BossFightWnd>("BossFightWnd").Init(iMyRank, iGuildRank, champion, pChampionTalk);
    }

    public void OpenHitWallWnd(byte cResult, RANKING_DATA champion, string pChampionTalk, long lEndTime, int iMyRank, int iPicID, int iReward)
    {
        Open<HitWallWnd>("HitWallWnd").Init(cResult, champion, pChampionTalk, lEndTime, iMyRank, iPicID, iReward);
    }

    public void OpenImmediateWnd(byte cResult, RANKING_DATA champion, string pChampionTalk, long lEndTime, int iMyRank, int iPicID)
    {
        Open<ImmediateWnd>("ImmediateWnd").Init(cResult, champion, pChampionTalk, lEndTime, iMyRank, iPicID);
    }

    public void OpenPointCollectionWnd(int iActID, byte bResult, RANKING_DATA champion, string pChampionTalk, long lEndTime,
                                       int iMyRank, int iBannerPic)
    {
        Open<PointCollectionWnd>("PointCollectionWnd").Init(iActID, bResult, champion, pChampionTalk, lEndTime, iMyRank, iBannerPic);
    }

    /// <summary>The arena, which asks for its PvP data as it opens.</summary>
    public void OpenPvPWnd(GameObject go = null)
    {
        Open<PvPWnd>("PvPWnd", "ResGUI/MapWnd/");
    }

    /// <summary>The ranking board, which asks for its ranking as it opens.</summary>
    public void OpenRankingBoardWnd(GameObject go = null)
    {
        Open<RankingBoardWnd>("RankingBoardWnd");
    }

    public void OpenCasinoWnd(M2C_GetCasinoGamblerData recvparam)
    {
        Open<CasinoWnd>("CasinoWnd").Init(recvparam);
    }

    public void OpenChallengeWnd(M2C_GetChallengeMapData recvparam)
    {
        Open<ChallengeWnd>("ChallengeWnd").Init(recvparam);
    }

    /// <summary>The personal workshop: the player's techs.</summary>
    public void OpenWorkShopWnd()
    {
        Open<WorkShopWnd>("WorkShopWnd");
    }

    public void OpenPeachTreeWnd()
    {
        Open<PeachTreeWnd>("PeachTreeWnd");
    }
    #endregion

    #region Heroes and items
    public void OpenMeltingPotWnd(bool bSummon = true, bool bSound = true, bool bItemPot = false)
    {
        m_MeltingPotWnd = Load(m_MeltingPotWnd, "HeroMeltingPotWnd");
        m_MeltingPotWnd.Init(bSummon, bSound, bItemPot);
    }

    public void OpenHeroMenuWnd(HeroMenuWnd.SubsetType type)
    {
        Open<HeroMenuWnd>("HeroMenuWnd", "ResGUI/HeroWnd/").OpenWndCallBack(type);
    }

    public void OpenHeroLevelUpWnd(DB_HERO_DATA heroData)
    {
        Open<HeroLevelUpWnd>("HeroLevelUpWnd", "ResGUI/HeroWnd/").Init(heroData);
    }

    public void OpenHeroRankUpWnd(DB_HERO_DATA heroData)
    {
        Open<HeroRankUpWnd>("HeroRankUpWnd", "ResGUI/HeroWnd/").SetRankUpHero(heroData);
    }

    public void OpenHeroRankUpAwakeningWnd(DB_HERO_DATA heroData)
    {
        Open<HeroRankUpAwakeningWnd>("HeroRankUpAwakeningWnd", "ResGUI/HeroWnd/").Init(heroData);
    }

    public void OpenExplodeWnd()
    {
        Open<ExplodeWnd>("ExplodeWnd", "ResGUI/HeroWnd/");
    }

    public void OpenItemMenuWnd()
    {
        Open<ItemMenu>("ItemMenu");
    }

    public void OpenItemTip(uint uItemID)
    {
        OpenItemTip(_ITEMDATA_.GetData(uItemID));
    }

    /// <summary>The item window on a kind of item, over what is open: none of it is held to sell or use.</summary>
    public void OpenItemTip(_ITEMDATA_ item)
    {
        OpenItemDataWnd(BackKeys.BackBtnType.NULL, new DB_ITEM_DATA { uXID = item.id });
    }

    /// <summary>The item window on an item, opened from the window parent.</summary>
    public void OpenItemDataWnd(BackKeys.BackBtnType parent, DB_ITEM_DATA item)
    {
        m_BackKeys.AddWnd(parent, BackKeys.BackBtnType.ITEM_DATA_WND);
        ItemDataWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP2)).SetData(item);
    }

    /// <summary>Picking what the item of the item window gives.</summary>
    public void OpenItemAppointWnd()
    {
        m_BackKeys.AddWnd(BackKeys.BackBtnType.ITEM_DATA_WND, BackKeys.BackBtnType.ITEM_APPOINT_WND);
        Open<ItemAppointWnd>("ItemAppointWnd");
    }

    /// <summary>AP back by item or purchase, over parent, once the AP items on sale are known;
    /// going back returns to the window parentType.</summary>
    public void OpenRecoverApWnd(GameObject parent, Vector3 pos, BackKeys.BackBtnType parentType, bool bSelectNum)
    {
        GetSpecialProducts(() =>
        {
            m_BackKeys.AddWnd(parentType, BackKeys.BackBtnType.RECOVER_AP_WND);
            RecoverApWnd.Create(parent.transform, pos, bSelectNum);
        });
    }

    public void OpenCombineWnd()
    {
        Open<CombineWnd>("CombineWnd");
    }

    /// <summary>The main hero's equipment; the special products are asked for, to price the extract.</summary>
    public void OpenEquipWnd()
    {
        GetShopData(EShoppingType.Special_Shop);
        Open<EquipWnd_Ver2>("EquipWnd_Ver2", "ResGUI/EquipWnd/").Init(GetMainHero());
    }

    public void OpenEquipUpgradeWnd(DB_HERO_DATA heroData, byte cEquipType)
    {
        Open<EquipUpgradeWnd2>("EquipUpgradeWnd2", "ResGUI/EquipWnd/").Init(heroData, cEquipType);
    }

    /// <summary>The added effect of a hero's equipment is changed in the effect window (an effect
    /// drawn, or one the player holds injected): this asks for the recycle shop, whose reply opens
    /// the window on the hero and equipment of the equipment window, those given here.</summary>
    public void OpenEquipChangeWnd(DB_HERO_DATA heroData, byte cEquipType)
    {
        NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)EShoppingType.Recycling_Shop });
    }

    /// <summary>Slides the parts aTrans of the window go to aPos, then puts them back and calls callBack
    /// with args (the window it opens shows in their place). Every caller passes false for both
    /// flags: what true asks for is not known.</summary>
    public void ShowMenu(GameObject go, Transform[] aTrans, Vector3[] aPos, bool bFlag1, bool bFlag2, Action<object[]> callBack, params object[] args)
    {
        StartCoroutine(SlideMenu(aTrans, aPos, callBack, args));
    }

    IEnumerator SlideMenu(Transform[] aTrans, Vector3[] aPos, Action<object[]> callBack, object[] args)
    {
        Vector3[] aFrom = Array.ConvertAll(aTrans, t => t.localPosition);
        for (float f = 0f; f < 1f; f += Time.deltaTime / MENU_SLIDE_TIME)
        {
            for (int i = 0; i < aTrans.Length; i++)
                aTrans[i].localPosition = Vector3.Lerp(aFrom[i], aPos[i], f);
            yield return null;
        }
        for (int i = 0; i < aTrans.Length; i++)
            aTrans[i].localPosition = aFrom[i];
        callBack(args);
    }

    public void OpenHeroAppointWnd()
    {
        Open<HeroAppointWnd>("HeroAppointWnd");
    }

    public void OpenDrawEquipBuffWnd(DB_SHOP_ITEM_DATA[] aProducts, DB_HERO_DATA heroData, byte cEquipType)
    {
        Open<DrawEquipBuffWnd>("DrawEquipBuffWnd").Init(aProducts, heroData, cEquipType);
    }
    #endregion

    #region Heroes' interactions
    /// <summary>Interactions with the main hero.</summary>
    public void OpenInteractiveWnd()
    {
        GeneralWnd<MainWnd>.DestroyWnd();
        InteractiveWnd.Create(transform, Vector3.zero, GetMainHero());
    }

    public void OpenGivePresentWnd(DB_HERO_DATA heroData)
    {
        m_BackKeys.AddWnd(BackKeys.BackBtnType.INTERACTIVE_WND, BackKeys.BackBtnType.GIVE_PRESENT_WND);
        Open<GivePresentWnd>("GivePresentWnd", "ResGUI/HeroWnd/").Init(heroData);
    }

    /// <summary>The main hero's titles.</summary>
    public void OpenMadelCollectionWnd()
    {
        Open<MadelCollectionWnd>("MadelCollectionWnd", "ResGUI/HeroWnd/").SetHero(GetMainHero());
    }

    /// <summary>The main hero's affection quest.</summary>
    public void OpenPrincessQuestWnd()
    {
        Open<PrincessQuestWnd>("PrincessQuestWnd", "ResGUI/HeroWnd/").SetHero(GetMainHero());
    }

    public void OpenTalkWndByMoMoHead(uint uHeroXID)
    {
        ShowTalkWnd().PlayMoMoHead(uHeroXID);
    }

    public void OpenTalkWndByGift(uint uHeroXID, uint uItemXID)
    {
        ShowTalkWnd().PlayGift(uHeroXID, uItemXID);
    }

    /// <summary>The hero's story again: the talk that ends the hero's quest.</summary>
    public void OpenFavorabilityStoryReviewWnd(DB_HERO_DATA heroData)
    {
        _HEROGROUPDATA_ groupData = _HEROGROUPDATA_.GetData(_HERODATA_.GetData(heroData.uXID).uPicid);
        ShowTalkWnd().MainTalkPlay(_QUESTDATA_.GetData(groupData.uHeroQuestID).uEDTalk);
    }

    /// <summary>The talk window, made over the main screen at m_TalkWndLocPos unless it is open.</summary>
    TalkWnd ShowTalkWnd()
    {
        if (m_TalkWnd == null)
        {
            m_TalkWnd = GData.dataLoadManager.LoadObject("TalkWnd", "ResGUI/TalkWnd/").GetComponent<TalkWnd>();
            m_TalkWnd.transform.parent = transform;
            m_TalkWnd.transform.localPosition = m_TalkWndLocPos;
            NGUITools.SetActive(m_TalkWnd.gameObject, true);
        }
        m_TalkWnd.ObjShow(true);
        return m_TalkWnd;
    }
    #endregion

    #region Social
    public void OpenFindFriendWnd(FriendWnd.WndType type)
    {
        m_FriendWnd = Open<FriendWnd>("FriendWnd");
        m_FriendWnd.Init(type);
    }

    public void OpenQuestListWnd()
    {
        m_QuestWndList = Load(m_QuestWndList, "QuestWndList");
    }

    /// <summary>The mailbox of the main screen, its list asked for; the main window closes.</summary>
    public void OpenMailWnd()
    {
        GeneralWnd<MainWnd>.DestroyWnd();
        m_MailWnd.gameObject.SetActive(true);
        NetworkTask.PostPacket(new C2M_LoadMailList());
    }

    public void OpenMsgBoardWnd(M2C_UpdateMsgDatas recvparam)
    {
        Open<MsgBoardWnd>("MsgBoardWnd").Init(recvparam);
    }

    public void CreateAndOpenGiftBoxWnd(DB_GIFTBOX_DATA[] aGiftBoxDatas, int iTotalCount)
    {
        Open<GiftBoxWnd>("GiftBoxWnd").Init(aGiftBoxDatas, iTotalCount);
    }

    /// <summary>The player's guild, or the guild list for a player with none.</summary>
    public void EnterGuildWnd()
    {
        if (GData.PlayerParams.m_GuildInfo != null && GData.PlayerParams.m_GuildInfo.lGid != 0)
            OpenGuildWnd();
        else
            OpenGuildListBtn(BackKeys.BackBtnType.MAIN_WND);
    }

    public void OpenGuildWnd()
    {
        Open<GuildWnd_Ver2>("GuildWnd_Ver2");
    }

    public void OpenGuildListBtn(BackKeys.BackBtnType parent)
    {
        Open<GuildListWnd>("GuildListWnd").Init(parent);
    }

    /// <summary>The guild's members, or with bRecruit the players asking to join it, asked of the server.</summary>
    public void OpenGuildMemberWnd(bool bRecruit)
    {
        Open<GuildMemberWnd>("GuildMemberWnd");
        NetworkTask.PostPacket(new C2M_GetMemberList { bRecruit = bRecruit });
    }

    public void OpenGuildMessageWnd()
    {
        Open<GuildMessageWnd>("GuildMessageWnd");
    }

    public void OpenGuildMissionWnd()
    {
        Open<GuildMissionWnd>("GuildMissionWnd");
    }

    public void OpenGuildMoneyTree()
    {
        Open<GuildMoneyTreeWnd>("GuildMoneyTreeWnd");
    }

    public void OpenGuildWorkShop()
    {
        Open<GuildWorkShopWnd>("GuildWorkShopWnd");
    }
    #endregion
}
