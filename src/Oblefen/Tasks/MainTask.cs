/*
 * Drives the main screen against the main server and turns the server's replies into stored player
 * state and window updates. OnAddTask must run first: it sets bConnected and installs the status
 * hook, and until then LateUpdate posts nothing. Each LateUpdate polls the NetworkTask's
 * connection status, which can clear bConnected and call Reconnect. While still connected, it
 * sends at most one queued client packet per frame. Each M2C_ method unpacks one server packet,
 * most store its contents in GData.PlayerParams, and then they update whichever windows are open
 * through their static m_Self or self references, or show a note through SendNote.
 */
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using FY.Tasks.Base;
using System.Collections.Generic;
using UnityEngine;
using FY;
using System;

namespace Oblefen.Tasks
{
    public partial class MainTask : Task
    {
        /// <summary>
        /// 超過該時間未接收過Server資料, 自動進行重連
        /// </summary>
        public const float MAX_CONNECT_IDLE = 15.0f;

        /// <summary>
        /// 接收到MainServer訊息
        /// </summary>
        public const int Message_Protocol = 23000;

        /// <summary>
        /// 是否已經進行過Connect動作
        /// </summary>
        public bool bConnected = false;
        /// <summary>
        /// Per-frame hook that LateUpdate runs before anything else. OnAddTask sets it to
        /// D_ConnectIDLEUpDate. It is set back to null when no NetworkTask is registered or when
        /// ReleaseTask runs, and either of these stops the status polling.
        /// </summary>
        delegateMethod m_lateUpdateHandler = null;

        /// <summary>
        /// Static handle to the instance most recently added, assigned in OnAddTask, so code
        /// holding no task reference can reach it.
        /// </summary>
        public static MainTask m_MainTask = null;

        /// <summary>
        /// Registers as TaskType.MainTask at the given priority and shows the main screen during
        /// construction, before OnAddTask has armed polling or sending.
        /// </summary>
        public MainTask(int priority, bool is_reconnect)
            : base(TaskType.MainTask, priority)
        {
            this.ShowMainScreen();
        }
        /// <summary>
        /// Turns on status polling and packet sending together. bConnected starts false, so
        /// LateUpdate neither runs the hook nor posts queued packets until this has run.
        /// </summary>
        public override void OnAddTask()
        {
            m_lateUpdateHandler = D_ConnectIDLEUpDate;
            bConnected = true;
            m_MainTask = this;
        }

        /// <summary>
        /// The status hook runs first, so a drop detected this frame clears bConnected before the
        /// queue is touched. Only one packet leaves the queue per frame: with three packets queued,
        /// sending them takes three frames.
        /// </summary>
        public override void LateUpdate()
        {
            if (m_lateUpdateHandler != null)
            {
                m_lateUpdateHandler();
            }
            if (bConnected)
            {
                if (NetworkTask.m_C2M_Queue.Count > 0)
                {
                    // Dequeue removes the entry even when it is null, so a null entry uses up that
                    // frame's single send.
                    ProtocolBase packet = NetworkTask.m_C2M_Queue.Dequeue();
                    if (packet != null)
                    {
                        NetworkTask.PostPacket(packet);
                    }
                }

                // The Menu key opens the main window only when MainScreen.self.m_BattleWnd,
                // NewHandWnd.m_Self, DrawCardAnim.self and the HeroDetailWnd, NewHeroWnd and
                // HeroLvUpAnimWnd singletons are all null. If any one of them exists, the key
                // press is ignored.
                if (Input.GetKeyDown(KeyCode.Menu) && MainScreen.self.m_BattleWnd == null && NewHandWnd.m_Self == null &&
                    GeneralWnd<HeroDetailWnd>.m_Self == null &&GeneralWnd<NewHeroWnd>.m_Self == null && DrawCardAnim.self == null
                     && GeneralWnd<HeroLvUpAnimWnd>.m_Self == null)
                {
                    MainScreen.self.OpenMainWnd();
                }
            }
        }
        /// <summary>
        /// Destroys the MainScreen GameObject only if a MainScreen instance still exists.
        /// </summary>
        public override void OnRelease()
        {
            if (MainScreen.self != null)
            {
                GameObject.Destroy(MainScreen.self.gameObject);
            }
        }

        /// <summary>
        /// Clears bConnected first so LateUpdate stops posting, then hands the task to
        /// GData.ReleaseTask, and last removes the status hook.
        /// </summary>
        public void ReleaseTask()
        {
            bConnected = false;
            GData.ReleaseTask(this);
            m_lateUpdateHandler = null;
        }
        /// <summary>
        /// Polls the NetworkTask's ConnectStatus once per frame. If no NetworkTask is registered,
        /// the hook removes itself, and polling stays off until OnAddTask installs it again.
        /// </summary>
        void D_ConnectIDLEUpDate()
        {
            NetworkTask networkTask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            if (networkTask == null)
            {
                m_lateUpdateHandler = null;
                return;
            }
            switch (networkTask.ConnectStatus)
            {
                // Idle, connecting and connected need no action, and the queue keeps draining.
                case ConnectStatus.IDLE:
                case ConnectStatus.Connecting:
                case ConnectStatus.Connected:
                    break;
                // Once the link fails or drops, packets stay in the queue instead of being posted
                // and the reconnect starts; this handler does not set the flag back to true.
                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    bConnected = false;
                    // The hook stays installed, so Reconnect is called again on every frame for as
                    // long as the status remains FailedConnect or DisConnected.
                    Reconnect();
                    break;
            }
        }
        /// <summary>
        /// Returns null for every Message without inspecting it.
        /// </summary>
        public override object HandleMessage(Message msg)
        {
            return null;
        }

        #region DrawCard
        /// <summary>
        /// Unpacks the draw result and branches on GetAndSetResult. Only SUCCESS changes stored
        /// data: it updates hero data, feeds the draw window if that window is open, reloads the
        /// log hero lists and sets the quest flag. NOTENOUGH_FREE_POINT calls GoToChargePoint
        /// instead of showing a note, and CANTDRAW or any unlisted result does nothing.
        /// </summary>
        public void M2C_DrawCardFunc(ProtocolBase protocol)
        {
            M2C_DrawCard recvparam = new M2C_DrawCard();
            recvparam.Unpack(protocol.Data);
            switch (recvparam.GetAndSetResult)
            {
                case M2C_DrawCard.RESULT.SUCCESS:
                    GData.PlayerParams.UpdateHeroData(recvparam.dbHeroData);
                    // The window calls are skipped when no DrawCardWnd_New exists, but the hero
                    // and log data are stored either way.
                    if (GeneralWnd<DrawCardWnd_New>.m_Self != null)
                    {     
                        GeneralWnd<DrawCardWnd_New>.m_Self.UpdataDrawTimes();
                        GeneralWnd<DrawCardWnd_New>.m_Self.M2C_DrawCard(recvparam);
                    }
                    GData.PlayerParams.LoadLogHero(recvparam.LogHeros);
                    GData.PlayerParams.LoadLogHeroPicID(recvparam.uHeroPicIDs);
                    // Sets the flag that LoadMainData checks; the event window update is deferred
                    // until that method runs rather than done here.
                    MainScreen.self.m_bUpdateQuestData = true;
                    break;
                case M2C_DrawCard.RESULT.NOT_ENOUGH:
                    SendNote(4312u, null);
                    break;
                case M2C_DrawCard.RESULT.NOEMPTYSEAT:
                    SendNote(1215u, null);
                    break;
                case M2C_DrawCard.RESULT.TODAYLIMIT:
                    SendNote(4317u, null);
                    break;
                case M2C_DrawCard.RESULT.NOTENOUGH_FREE_POINT:
                    GoToChargePoint();
                    break;
                case M2C_DrawCard.RESULT.DRAWITEM_LIMIT:
                    SendNote(1213u, null);
                    break;
                case M2C_DrawCard.RESULT.SEAT_NO_EMPTY:
                    SendNote(1305u, null);
                    // Besides the note, reopens the draw card window with OpenType.NotClose.
                    MainScreen.self.OpenDrawCardWnd(DrawCardWnd_New.OpenType.NotClose, true, 0);
                    break;
                case M2C_DrawCard.RESULT.LIMITED_CANT_DRAW:
                    SendNote(1306u, null);
                    break;
                case M2C_DrawCard.RESULT.CANTDRAW:
                    break;
            }
        }
        /// <summary>
        /// Replaces only the log hero lists and their picture IDs, the same two loads the
        /// successful draw performs, without touching hero data or any window.
        /// </summary>
        public void M2C_UpdateLogHeros(ProtocolBase protocol)
        {
            M2C_UpdateLogHeros recvparam = new M2C_UpdateLogHeros();
            recvparam.Unpack(protocol.Data);
            GData.PlayerParams.LoadLogHero(recvparam.LogHeros);
            GData.PlayerParams.LoadLogHeroPicID(recvparam.uHeroPicIDs);
        }
        /// <summary>
        /// Both branches delete the listed unique IDs from PlayerParams. When a HeroMenuWnd is
        /// open, its SELL subset callback runs after the deletion, so it runs against the already
        /// trimmed data.
        /// </summary>
        public void M2C_DeleteHero(ProtocolBase protocol)
        {
            M2C_DeleteHero recvparam = new M2C_DeleteHero();
            recvparam.Unpack(protocol.Data);
            if (GeneralWnd<HeroMenuWnd>.m_Self != null)
            {
                GData.PlayerParams.DeleteHeroData(recvparam.HerolUniqIDs);
                GeneralWnd<HeroMenuWnd>.m_Self.OpenWndCallBack(HeroMenuWnd.SubsetType.SELL);
            }
            else
            {
                GData.PlayerParams.DeleteHeroData(recvparam.HerolUniqIDs);
            }
        }
        /// <summary>
        /// Loads the item data and sets PlayerParams.m_ReloadItem before forwarding the packet to
        /// the draw card window, which is done only if that window is open.
        /// </summary>
        public void M2C_DrawItemFunc(ProtocolBase protocol)
        {
            M2C_DrawItem recvparam = new M2C_DrawItem();
            recvparam.Unpack(protocol.Data);
            GData.PlayerParams.LoadItemData(recvparam.dbItemData);
            GData.PlayerParams.m_ReloadItem = true;
            if (GeneralWnd<DrawCardWnd_New>.m_Self != null)
            {
                GeneralWnd<DrawCardWnd_New>.m_Self.M2C_DrawItem(recvparam);
            }
        }
        #endregion
        #region FirstLoginDataFunc
        /// <summary>
        /// Unpack, store in PlayerParams, then ReFreshUIData. The points and account resource
        /// handlers below follow the same three steps.
        /// </summary>
        public void M2C_SelfData(ProtocolBase protocol)
        {
            M2C_SelfData recvparam = new M2C_SelfData();
            recvparam.Unpack(protocol.Data);
            GData.PlayerParams.LoadSelfData(recvparam);
            ReFreshUIData();
        }
        /// <summary>
        /// Stores the points data, then refreshes the UI in the same way as M2C_SelfData.
        /// </summary>
        public void M2C_PointsData(ProtocolBase protocol)
        {
            Debug.Log("M2C_PointsData");
            M2C_PointsData recvparam = new M2C_PointsData();
            recvparam.Unpack(protocol.Data);
            GData.PlayerParams.SetPointsData(recvparam);
            ReFreshUIData();
        }
        /// <summary>
        /// Stores the account resource data, then refreshes the UI.
        /// </summary>
        public void M2C_AccResData(ProtocolBase protocol)
        {
            Debug.Log("M2C_AccResData");
            M2C_AccResData recvparam = new M2C_AccResData();
            recvparam.Unpack(protocol.Data);
            GData.PlayerParams.SetAccResData(recvparam);
            ReFreshUIData();
        }
        /// <summary>
        /// Main-screen load after login, in a fixed order. It shows the menus and scene, loads
        /// every data set, refreshes player info, and on JP resends a stored billing request. It
        /// then logs the login event and either opens the main window or hands over a stored
        /// battle. Last, it requests server settings and marquee data.
        /// </summary>
        public void M2C_LoadMainWndData(ProtocolBase protocol)
        {
            MainScreen.self.m_TopMenu.SetActive(true);
            MainScreen.self.m_BtmMenu.SetActive(true);
            MainScreen.self.m_SceenObj.SetActive(true);

            M2C_LoadMainWndData recvparam = new M2C_LoadMainWndData();
            // Resets the time scale to normal, so a value left below 1 does not slow or freeze
            // Time-scaled updates on the main screen.
            Time.timeScale = 1.0f;
            recvparam.Unpack(protocol.Data);
            MainScreen.self.gameObject.SetActive(true);
            LoadMainData(recvparam);
            MainScreen.self.RefreshPlayerInfo();
            if (GData.CheckCountry_JP())
            {
                // The pending billing request is stored per login ID: for login ID 42 the key is
                // CheckToUpdatePoint42. It is posted only when the string is non-empty and Parse
                // accepts it.
                string pendingBilling = PlayerPrefs.GetString("CheckToUpdatePoint" + GData.PlayerParams.m_SelfData.login_id.ToString());
                C2M_InAppBilling p = new C2M_InAppBilling();
                if (!string.IsNullOrEmpty(pendingBilling) && p.Parse(pendingBilling))
                {
                    NetworkTask.PostPacket(p);
                }
            }

            if (MainScreen.self.m_NewHandWnd != null)
            {
                // DestroyImmediate removes the object in this same frame rather than at the end of
                // the frame.
                GameObject.DestroyImmediate(MainScreen.self.m_NewHandWnd.gameObject);
            }
            // Tags the analytics user with the login ID. It then logs af_login with the saved
            // server index as world, the player ID and both point balances, all as strings.
            AppsFlyer.setCustomerUserID(GData.PlayerParams.m_SelfData.login_id.ToString());
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add("world", PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX).ToString());
            eventValues.Add("playerID", GData.PlayerParams.m_SelfData.login_id.ToString());
            eventValues.Add("points", GData.PlayerParams.m_SelfData.nPoints.ToString());
            eventValues.Add("freepoints", GData.PlayerParams.m_SelfData.nFreePoints.ToString());
            AppsFlyer.trackRichEvent("af_login",eventValues);
            // bNotFinishedBattleType chooses what opens. 0 opens the main window. 1 to 4 each
            // parse sNotFinishedBattle into their own create-battle packet, Pack it and pass it to
            // the matching handler. Any other value, or a failed Parse, opens nothing here.
            switch (recvparam.bNotFinishedBattleType)
            {
                case 0:
                    MainScreen.self.OpenMainWnd();
                    break;
                case 1:
                    M2C_CreateBattle battleParam = new M2C_CreateBattle();
                    if (battleParam.Parse(recvparam.sNotFinishedBattle))
                    {
                        // A normal battle whose uMapID is 0 is not handed on, so this case then
                        // opens no window at all.
                        if (battleParam.uMapID != 0)
                        {
                            battleParam.Pack();
                            M2C_CreateBattle(battleParam);
                        }
                    }
                        break;
                case 2:
                    M2C_PointCollectionCreateBattle pointParam = new M2C_PointCollectionCreateBattle();
                    if (pointParam.Parse(recvparam.sNotFinishedBattle))
                    {
                        pointParam.Pack();
                        M2C_PointCollectionCreateBattle(pointParam);
                    }
                    break;
                case 3:
                    M2C_BossCreateBattle bossParam = new M2C_BossCreateBattle();
                    if (bossParam.Parse(recvparam.sNotFinishedBattle))
                    {
                        bossParam.Pack();
                        M2C_BossCreateBattleF(bossParam);
                    }
                    break;
                case 4:
                    M2C_HitWallCreateBattle hitwallrecvparam = new M2C_HitWallCreateBattle();
                    if (hitwallrecvparam.Parse(recvparam.sNotFinishedBattle))
                    {
                        hitwallrecvparam.Pack();
                        M2C_HitWallCreateBattleReCreate(hitwallrecvparam);
                    }
                    break;
                default:
                    break;
            }

            // Posted after the switch on every call, whichever branch ran.
            NetworkTask.PostPacket(new C2M_LoadServerSet());

            // Carries the ID saved under MarqueePlayNow, defaulting to "0". Convert.ToInt64 throws
            // if the stored text is not a valid integer.
            NetworkTask.PostPacket(new C2M_GetMarqueeData() { lUniqID = Convert.ToInt64(PlayerPrefs.GetString("MarqueePlayNow", "0")) });
            // The announcement window is initialised only when it exists and the country is not
            // JP.
            if (MainScreen.self.m_AnnounceWnd != null)//公告
            {
                if (!GData.CheckCountry_JP())
                {
                    MainScreen.self.m_AnnounceWnd.Init();
                }
            }
            
        }
        /// <summary>
        /// Used by both the login load and M2C_CreateRole. It overwrites every PlayerParams data
        /// set from one packet, then consumes the deferred quest flag. Last, it fills the wave
        /// data's map and item tables, after the map and item loads above.
        /// </summary>
        public void LoadMainData(M2C_LoadMainWndData recvparam)
        {
            GData.PlayerParams.LoadHeroData(recvparam.HeroDats);
            GData.PlayerParams.LoadEventBookData(recvparam.EventBookDatas);
            GData.PlayerParams.LoadQuestData(recvparam.QuestDatas);
            GData.PlayerParams.LoadLogHero(recvparam.LogHeros);
            GData.PlayerParams.LoadHeroFeeling(recvparam.HeroFeelings);
            GData.PlayerParams.LoadLogHeroPicID(recvparam.uHeroPicIDs);
            GData.PlayerParams.LoadLogEquip(recvparam.LogEquips);
            GData.PlayerParams.LoadMapData(recvparam.MapDatas);
            GData.PlayerParams.LoadItemData(recvparam.ItemDatas);
            GData.PlayerParams.LoadShopData(recvparam.ShopDatas);
            GData.PlayerParams.LoadAdvantureData(recvparam.AdvantureDatas);
            GData.PlayerParams.LoadAchievementData(recvparam.AchievementDatas);
            GData.PlayerParams.LoadParty(recvparam.Party);
            GData.PlayerParams.LoadAccChargeData(recvparam.AccChargeDatas);
            GData.PlayerParams.LoadShoppingChargeData(recvparam.ShoppingChargeDatas);
            GData.PlayerParams.m_DBShopFlag = recvparam.ShopFlag;
            GData.PlayerParams.m_FbshareData = recvparam.FBShareDatas;
            // Takes no packet input and runs only after all the packet data above has been loaded.
            GData.PlayerParams.LoadUnCashData();
         

            // Clears the flag set by a successful draw before UpdateEventWnd runs, so the event
            // window is updated once for each time the flag is set.
            if (MainScreen.self.m_bUpdateQuestData)
            {
                MainScreen.self.m_bUpdateQuestData = false;
                MainScreen.self.UpdateEventWnd();
            }
            GameData._WAVEDATA_.Fill_MAPDATA_();
            GameData._WAVEDATA_.Fill_ITEMDATA_();
        }
        #endregion
        #region CreateRole
        /// <summary>
        /// On result 0, loads the self data and the bundled main data through the same LoadMainData
        /// path used at login, then opens the main window. Any other result only shows a note.
        /// </summary>
        public void M2C_CreateRole(ProtocolBase protocol)
        {
            M2C_CreateRole recvparam = new M2C_CreateRole();
            recvparam.Unpack(protocol.Data);
            if (recvparam.cResult == 0)//創角成功
            {
                GData.PlayerParams.LoadSelfData(recvparam.SelfData);
                LoadMainData(recvparam.UpdateData);
                MainScreen.self.RefreshPlayerInfo();
                MainScreen.self.OpenMainWnd(null);
            }
            else if (recvparam.cResult == 1)//已創角返回
            {
                SendNote(8u, null);
            }
            else //名稱不合法
            {
                SendNote(5216u, null);
            }
        }
        /// <summary>
        /// Results 1 to 3 each show a note. Result 0 falls through that chain and reaches the
        /// second if, which shows the success note and applies the new name. Any other value does
        /// nothing.
        /// </summary>
        public void M2C_Rename(ProtocolBase protocol_base)
        {
            M2C_Rename m = new M2C_Rename();
            m.Unpack(protocol_base.Data);
            if (m.result == 3)
            {
                SendNote(5259u, null);
            }
            else if (m.result == 2)
            {
                SendNote(5216u, null);
            }
            else if (m.result == 1)
            {
                SendNote(8u, null);
            }
            if (m.result == 0)
            {
                SendNote(8012u, null);
                // On JP, the change main hero window's name input is destroyed and its label
                // updated, if that window is open. Elsewhere, the input name window is closed, bit
                // 61 of lFlag is cleared and the rename button is hidden.
                if (GData.CheckCountry_JP())
                {
                    if (MainScreen.self.m_ChangeMainHeroWnd != null)
                    {
                        GameObject.Destroy(MainScreen.self.m_ChangeMainHeroWnd.m_InputNameWnd.gameObject);
                        MainScreen.self.m_ChangeMainHeroWnd.m_PlayerName.text = m.new_name;
                    }  
                    GData.PlayerParams.m_SelfData.pName = m.new_name;
                    MainScreen.self.m_PlayerName.text = m.new_name;
                }
                else
                {
                    if (MainScreen.self.m_InputNameWnd != null)
                    {
                        GameObject.Destroy(MainScreen.self.m_InputNameWnd.gameObject);
                    }
                    GData.PlayerParams.m_SelfData.pName = m.new_name;
                    // Clears only bit 61: an lFlag of 0x2000000000000005 becomes 5.
                    GData.PlayerParams.m_SelfData.lFlag = GData.PlayerParams.m_SelfData.lFlag & ~(1L << 61);
                    MainScreen.self.m_Rename.SetActive(false);
                    MainScreen.self.m_PlayerName.text = m.new_name;
                }
            }
                
        }
        #endregion

        /// <summary>
        /// Stores the share data whatever the result. Results 3 and 0 both hide the friend window's
        /// share panel, if it is open, and open LINE sharing with string 5272; only result 0 also
        /// shows a note. Other results only store the data.
        /// </summary>
        public void M2C_GetLineShareGiftFunc(ProtocolBase protocol)
        {
            M2C_GetLineShareGift recvparam = new M2C_GetLineShareGift();
            recvparam.Unpack(protocol.Data);
            GData.PlayerParams.m_FbshareData = recvparam.fbShareData;
            if (recvparam.cResult == 3)
            {
                if (GeneralWnd<FriendWnd>.m_Self != null)
                {
                    GeneralWnd<FriendWnd>.m_Self.m_ShareWnd.SetActive(false);
                }
                FY.Native.ShareViaLINE(GameData._STRINGDATA_.GetString(5272u));
            }
            else if (recvparam.cResult == 0)
            {
                if (GeneralWnd<FriendWnd>.m_Self != null)
                {
                    GeneralWnd<FriendWnd>.m_Self.m_ShareWnd.SetActive(false);
                }
                FY.Native.ShareViaLINE(GameData._STRINGDATA_.GetString(5272u));
                SendNote(5274u, null);
            }
        }
        /// <summary>
        /// Same flow as the LINE handler, but shares through Twitter and shows note 5276 on result
        /// 0.
        /// </summary>
        public void M2C_GetTwitterShareGiftFunc(ProtocolBase protocol)
        {
            M2C_GetTwitterShareGift recvparam = new M2C_GetTwitterShareGift();
            recvparam.Unpack(protocol.Data);
            GData.PlayerParams.m_FbshareData = recvparam.fbShareData;
            if (recvparam.cResult == 3)
            {
                if (GeneralWnd<FriendWnd>.m_Self != null)
                {
                    GeneralWnd<FriendWnd>.m_Self.m_ShareWnd.SetActive(false);
                }
                FY.Native.ShareViaTwitter(GameData._STRINGDATA_.GetString(5272u));
            }
            else if (recvparam.cResult == 0)
            {
                if (GeneralWnd<FriendWnd>.m_Self != null)
                {
                    GeneralWnd<FriendWnd>.m_Self.m_ShareWnd.SetActive(false);
                }
                FY.Native.ShareViaTwitter(GameData._STRINGDATA_.GetString(5272u));
                SendNote(5276u, null);
            }
        }

        #region BatteleServer
        /// <summary>
        /// Passes the battle server IP and port to the C2BTask, with false as the third argument. A
        /// C2BTask must be registered, because a null lookup throws at SetData.
        /// </summary>
        public void M2C_BServer_LoginFunc(ProtocolBase protocol)
        {
            M2C_BServer_Login recvparam = new M2C_BServer_Login();
            recvparam.Unpack(protocol.Data);
            C2BTask c2bTask = (C2BTask)GData.GetTask(TaskType.C2BTask);
            c2bTask.SetData(recvparam.pbattleIP, recvparam.wbattlePort, false);
        }
        #endregion
        #region Guild
        /// <summary>
        /// aResult 3 tells the open guild list window that creation succeeded. Results 0, 1, 2 and
        /// 4 each show their own note, and other values are ignored.
        /// </summary>
        public void M2C_CreateGuild(ProtocolBase protocol)
        {
            M2C_CreateGuild recvparam = new M2C_CreateGuild();
            recvparam.Unpack(protocol.Data);
            if (recvparam.aResult == 3)
            {
                if (GeneralWnd<GuildListWnd>.m_Self != null)
                {
                    GeneralWnd<GuildListWnd>.m_Self.CreateSuccess();
                }
            }
            else if (recvparam.aResult == 4)
            {
                SendNote(5417u, null);
            }
            else if (recvparam.aResult == 0)
            {
                SendNote(5418u, null);
            }
            else if (recvparam.aResult == 2)
            {
                SendNote(5419u, null);
            }
            else if (recvparam.aResult == 1)
            {
                SendNote(5420u, null);
            }
        }
        /// <summary>
        /// Results 1, 3 and 0 each show a note. On 0, the stored guild info and the open guild
        /// window are updated under separate null checks, so either update can happen without the
        /// other.
        /// </summary>
        public void _M2C_RenameGuild(ProtocolBase protocol_base)
        {
            M2C_RenameGuild m = new M2C_RenameGuild();
            m.Unpack(protocol_base.Data);
            if (m.result == 1)
            {
                SendNote(5605u, null);
            }
            else if(m.result == 3)
            {
                SendNote(8011u, null);
            }
            else if (m.result == 0)
            {
                SendNote(8012u, null);
            }
            if (m.result == 0 && GData.PlayerParams.m_GuildInfo != null)
            {
                // For a flag of 7 this gives 6: bit 0 is cleared.
                GData.PlayerParams.m_GuildInfo.flag = GData.PlayerParams.m_GuildInfo.flag & 0xFFFFFFFE;
                GData.PlayerParams.m_GuildInfo.pName = m.name;
            }
            if (m.result == 0 && GeneralWnd<GuildWnd_Ver2>.m_Self != null)
            {
                if (GeneralWnd<GuildWnd_Ver2>.m_Self.m_InputRenameWnd != null)
                {
                    GameObject.Destroy(GeneralWnd<GuildWnd_Ver2>.m_Self.m_InputRenameWnd.gameObject);
                }
                GeneralWnd<GuildWnd_Ver2>.m_Self.m_GuildName.text = m.name;
                GeneralWnd<GuildWnd_Ver2>.m_Self.m_Rename.SetActive(false);
            }
        }
        /// <summary>
        /// Does nothing unless the guild list window is open. It then stores the packet's
        /// myGuildInfo, refreshes the list, and shows the create button only when lGid is 0.
        /// </summary>
        public void M2C_GetGuildList(ProtocolBase protocol)
        {
            M2C_GetGuildList recvparam = new M2C_GetGuildList();
            recvparam.Unpack(protocol.Data);
            if (GeneralWnd<GuildListWnd>.m_Self != null)
            {
                GData.PlayerParams.UpdateGuildInfo(recvparam.myGuildInfo);
                GeneralWnd<GuildListWnd>.m_Self.UpdateGuildList(recvparam);
                GeneralWnd<GuildListWnd>.m_Self.m_CreateGuildBtn.gameObject.SetActive(GData.PlayerParams.m_GuildInfo.lGid == 0);
            }
        }
        /// <summary>
        /// Closes the guild detail window whenever both the list and detail windows are open,
        /// whatever the result. Result 0 refreshes the list and notes the new and old guild names.
        /// Result 6 steps back, refreshes and notes the new name. Results 1 to 5 each show a fixed
        /// note.
        /// </summary>
        public void M2C_GuildAsk(ProtocolBase protocol)
        {
            M2C_GuildAsk recvparam = new M2C_GuildAsk();
            recvparam.Unpack(protocol.Data);
            if (GeneralWnd<GuildListWnd>.m_Self != null && GeneralWnd<GuildDetailWnd>.m_Self != null)
            {
                GeneralWnd<GuildDetailWnd>.m_Self.CloseGuildDetail(null);
            }
            if (recvparam.aResult == 0)
            {
                if (GeneralWnd<GuildListWnd>.m_Self != null)
                {
                    GeneralWnd<GuildListWnd>.m_Self.UpdateGuildList(recvparam);
                }
                string pName = string.Empty;
                if (recvparam.pNewGuildName != string.Empty)
                {
                    pName += string.Format(GameData._STRINGDATA_.GetString(5415u), recvparam.pNewGuildName);
                }
                if (recvparam.pOldGuildName != string.Empty)
                {
                    // The old-name line gets a newline in front only when a new-name line already
                    // exists. With both names set the note has two lines; with only the old name
                    // it has one.
                    pName = pName + (pName != string.Empty ? "\n" : string.Empty) + string.Format(GameData._STRINGDATA_.GetString(5416u), recvparam.pOldGuildName);
                }
                if (!string.IsNullOrEmpty(pName))
                {
                    SendNote(pName, null);
                }
            }
            else if (recvparam.aResult == 6)
            {
                // Result 6 steps back through BackKeys before refreshing. Its note passes
                // MainScreen.self.EnterGuildWnd as the callback, and with no new guild name no
                // note is shown.
                BackKeys.self.PlayBack(null);
                if (GeneralWnd<GuildListWnd>.m_Self != null)
                {
                    GeneralWnd<GuildListWnd>.m_Self.UpdateGuildList(recvparam);
                }
                string pName = string.Empty;
                if (recvparam.pNewGuildName != string.Empty)
                {
                    pName += string.Format(GameData._STRINGDATA_.GetString(5400u), recvparam.pNewGuildName);
                }
                if (!string.IsNullOrEmpty(pName))
                {
                    SendNote(pName, MainScreen.self.EnterGuildWnd);
                }
            }
            else if (recvparam.aResult == 3)
            {
                SendNote(5421u, null);
            }
            else if (recvparam.aResult == 1)
            {
                SendNote(5422u, null);
            }
            else if(recvparam.aResult == 4)
            {
                SendNote(5423u, null);
            }
            else if (recvparam.aResult == 2)
            {
                SendNote(5424u, null);
            }
            else if (recvparam.aResult == 5)
            {
                SendNote(5425u, null);
            }
        }
        /// <summary>
        /// Result 0 stores the guild info and own member info, and opens the guild window only when
        /// the main or event window is open. Result 1 shows a note if the event window is open;
        /// otherwise, if the main window is open, it opens the guild list with MAIN_WND as the back
        /// target. Other results do nothing.
        /// </summary>
        public void M2C_EnterGuild(ProtocolBase protocol)
        {
            M2C_EnterGuild m = new M2C_EnterGuild();
            m.Unpack(protocol.Data);
            if (m.aResult == 0)//成功進入工會
            {
                GData.PlayerParams.UpdateGuildInfo(m.guildInfo);
                GData.PlayerParams.UpdateGuildMyInfo(m.guildMyInfo);
                if (GeneralWnd<MainWnd>.m_Self != null || GeneralWnd<EventWnd>.m_Self != null)
                {
                    MainScreen.self.OpenGuildWnd();
                }
            }
            else if (m.aResult == 1)//已經創過工會
            {
                if (GeneralWnd<EventWnd>.m_Self != null)
                {
                    SendNote(5905u, null);
                }
                else if (GeneralWnd<MainWnd>.m_Self != null)
                {
                    MainScreen.self.OpenGuildListBtn(BackKeys.BackBtnType.MAIN_WND);
                }
            }
        }
        /// <summary>
        /// Result 1 fills the member window in MEMBER mode and result 0 fills it in RECRUIT mode,
        /// each only when that window is open. Results 2 to 4 show notes.
        /// </summary>
        public void M2C_GetMemberList(ProtocolBase protocol)
        {
            M2C_GetMemberList m = new M2C_GetMemberList();
            m.Unpack(protocol.Data);
            if (m.aResult == 1)
            {
                if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                {
                    GeneralWnd<GuildMemberWnd>.m_Self.Init(m.memberObjs, GuildMemberWnd.WNDTYPE.MEMBER);
                }
                
            }
            else if (m.aResult == 0) // 只有工會長看得見
            {
                if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                {
                    GeneralWnd<GuildMemberWnd>.m_Self.Init(m.memberObjs, GuildMemberWnd.WNDTYPE.RECRUIT);
                }
            }

            else if (m.aResult == 2)
            {
                SendNote(5433u, null);
            }
            else if (m.aResult == 3)
            {
                SendNote(5444u, null);
            }
            else if (m.aResult == 4)
            {
                SendNote(5445u, null);
            }
        }
        /// <summary>
        /// Results 0 and 1 differ only in their note. Both decrement m_GuildApplyNum, run
        /// CheckItemFullTip and reload the open member window in RECRUIT mode from the packet's
        /// member list. Results 2 to 8 each show a note.
        /// </summary>
        public void M2C_ReplyGuildRecruit(ProtocolBase protocol)
        {
            M2C_ReplyGuildRecruit m = new M2C_ReplyGuildRecruit();
            m.Unpack(protocol.Data);
            if (m.aResult == 0)
            {
                SendNote(5441u, null);
                MainScreen.self.m_GuildApplyNum--;

                GData.PlayerParams.CheckItemFullTip();

                if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                {
                    GeneralWnd<GuildMemberWnd>.m_Self.Init(m.memberObjs, GuildMemberWnd.WNDTYPE.RECRUIT);
                }
            }
            else if (m.aResult == 1)
            {
                SendNote(5442u, null);
                MainScreen.self.m_GuildApplyNum--;

                GData.PlayerParams.CheckItemFullTip();

                if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                {
                    GeneralWnd<GuildMemberWnd>.m_Self.Init(m.memberObjs, GuildMemberWnd.WNDTYPE.RECRUIT);
                }
            }

            else if (m.aResult == 2)
            {
                SendNote(5422u, null);
            }
            else if (m.aResult == 5)
            {
                SendNote(5440u, null);
            }
            else if (m.aResult == 4)
            {
                SendNote(5447u, null);
            }
            else if (m.aResult == 8)
            {
                SendNote(5449u, null);
            }
            else if (m.aResult == 6)
            {
                SendNote(5448u, null);
            }
            else if (m.aResult == 7)
            {
                SendNote(5423u, null);
            }
            else if (m.aResult == 3)
            {
                SendNote(5424u, null);
            }
        }
        #endregion
    }
}
