/*
 * Handles server replies for shops, PvP and PvE purchases, casino gambling and map login, all on
 * one MainTask. Each M2C_ handler checks the reply's result code, stores data in
 * GData.PlayerParams where needed, and passes the payload to the first open window singleton
 * (m_Self) in a fixed priority order. Failures are shown through the SendNote overloads, which
 * turn a string ID into text and open an AlertWnd. Reconnect posts a connect request to
 * NetworkTask and sets D_ConnectingMapIDLE as the late-update handler. That handler waits while
 * the status is IDLE or Connecting, sends C2M_MapLogin once Connected and then hands over to
 * D_ConnectIDLEUpDate; M2C_MapLogin loads the login payload into player state.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using FY.Tasks.Base;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.ExtensionMethods;
using TELRELIN.GameData;

namespace Oblefen.Tasks
{
    public partial class MainTask : Task
    {
        /// <summary>
        /// Only the product array that matches ProductType is read. Within each case, the open
        /// windows are checked in order and the first one found gets the data, so the same reply
        /// lands in ShopStreetWnd whenever that window is open.
        /// </summary>
        public void M2C_GetShopProductFunc(M2C_GetShopProduct recvparam)
        {
            switch(recvparam.ProductType)
            {
            // The point shop has four targets in priority order: the equip-buff window, then the
            // melting pot (only while it is showing an alert), then the shop street, and otherwise
            // a new buy-shop window on MainScreen.
            case (byte)EShoppingType.PointShop:
                if(DrawEquipBuffWnd.m_Self != null)
                {
                    // The list is narrowed to equip-buff products before AfterGetNeedPoints runs,
                    // since that method reads m_PointShopDatas.
                    DrawEquipBuffWnd.m_Self.m_PointShopDatas = recvparam.pointProducts.ToList().FindAll(r=> r.cShopProductType == (byte)ENUM_SHOP_TYPE.SHOP_TYPE_EQUIP_BUFF).ToArray();
                    DrawEquipBuffWnd.m_Self.AfterGetNeedPoints();
                }
                else if(ItemMeltingPotWnd.m_Self != null && ItemMeltingPotWnd.m_Self.m_IsAlerting)
                {
                    // The scan stops at the first product with ID 221. If none matches,
                    // m_DBShopItem keeps its earlier value and the yes/no alert is still created.
                    foreach(var pShopProd in recvparam.pointProducts)
                    {
                        if(pShopProd.uShopProductID == 221)
                        {
                            ItemMeltingPotWnd.m_Self.m_DBShopItem = pShopProd;
                            break;
                        }
                    }
                    ItemMeltingPotWnd.m_Self.CreateAlertYesNo();
                }
                else
                {   if(ShopStreetWnd.m_Self != null)
                    {
                        ShopStreetWnd.m_Self.OpenBuyShopWnd(recvparam.pointProducts);
                    }
                    else
                    {
                        MainScreen.self.CreateBuyShopWnd(recvparam.pointProducts);
                    }
                }
                break;
            // Charm and coin-item products are dropped unless ShopStreetWnd is open.
            case (byte)EShoppingType.Charm_Shop:
                if(ShopStreetWnd.m_Self != null)
                {
                    ShopStreetWnd.m_Self.OpenCharmShopWnd(recvparam.charmProducts);
                }
                break;
            // PvP products go to the shop street if it is open, otherwise to PvPWnd as a bonus
            // list, and are dropped if neither is open.
            case (byte)EShoppingType.PvP_Shop:
                if(ShopStreetWnd.m_Self != null)
                {
                    ShopStreetWnd.m_Self.OpenPVPShopWnd(recvparam.pvpProducts);
                }
                else if(PvPWnd.m_Self != null)
                {
                    PvPWnd.m_Self.OnGetBonus(recvparam.pvpProducts);
                }
                break;
            case (byte)EShoppingType.Random_Shop:
                if(ShopStreetWnd.m_Self != null)
                {
                    ShopStreetWnd.m_Self.OpenRandomShopWnd(recvparam.randomProducts);
                }
                else
                {
                    MainScreen.self.OpenRandomShopWnd(recvparam.randomProducts);
                }
                break;
            case (byte)EShoppingType.PvE_Shop:
                if(ShopStreetWnd.m_Self != null)
                {
                    ShopStreetWnd.m_Self.OpenPVEShopWnd(recvparam.pveProducts);
                }
                else if(PvEWnd.m_Self != null)
                {
                    PvEWnd.m_Self.OnBonus(recvparam.pveProducts);
                }
                break;
            // Special products are stored in PlayerParams even when SkillAssignWnd is closed. Only
            // product 9603 opens the skill-point purchase window.
            case (byte)EShoppingType.Special_Shop:
                if(SkillAssignWnd.m_Self != null)
                {
                    foreach(var shopItem in recvparam.specialProducts)
                    {
                        if(shopItem.uShopProductID == 9603)
                        {
                            SkillAssignWnd.m_Self.OpenBuySkillPointWnd(shopItem);
                            break;
                        }
                    }
                }
                GData.PlayerParams.m_MySpecialProductData = recvparam.specialProducts.ToList();
                break;
            case (byte)EShoppingType.Recycling_Shop:
                if(EquipWnd_Ver2.m_Self != null)
                {
                    // The recycling list is passed on with the static hero data and the current
                    // equip type from EquipWnd_Ver2, so it is used only while that window exists.
                    MainScreen.self.OpenDrawEquipBuffWnd(recvparam.recyclingProducts, EquipWnd_Ver2.m_HeroDBData,EquipWnd_Ver2.m_Self.EquipWndObj2.cEquipType);
                }
                break;
            case (byte)EShoppingType.Casino_Shop:
                if(ShopStreetWnd.m_Self != null)
                {
                    ShopStreetWnd.m_Self.OpenCasinoShopWnd(recvparam.casinoProducts);
                }
                else if(CasinoWnd.m_Self != null)
                {
                    CasinoWnd.m_Self.OpenCoinShop(recvparam.casinoProducts);
                }
                break;
            case (byte)EShoppingType.CoinItem_Shop:
                if(ShopStreetWnd.m_Self != null)
                {
                    ShopStreetWnd.m_Self.OpenEventShopWnd(recvparam.coinitemProducts);
                }
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// A result of 0 means success. Any other value shows note 5323. Both branches call
        /// PlayBack, so the purchase view closes either way.
        /// </summary>
        public void M2C_BuyPvPArticleFunc(M2C_BuyPvPArticle recvparam)
        {
            if(recvparam.result == 0)
            {
                GData.PlayerParams.m_MyPvPBattleData = recvparam.playerPvPData;
                
                // Both point labels are filled from the data just stored, so they match
                // PlayerParams.
                if(PvPWnd.m_Self != null)
                    PvPWnd.m_Self.m_PvPBonusPointLabel.text = GData.PlayerParams.m_MyPvPBattleData.iPvPPoint.ToString();
                if(PvPShopWnd.m_Self != null)
                    PvPShopWnd.m_Self.m_PvPPoint.text = GData.PlayerParams.m_MyPvPBattleData.iPvPPoint.ToString();
                MainScreen.self.m_BackKeys.PlayBack(null);
            }
            else
            {
                SendNote(5323, null);
                MainScreen.self.m_BackKeys.PlayBack(null);
            }
        }

        /// <summary>
        /// Works like the PvP purchase reply, but the point text is read straight from the reply's
        /// cMyPvEData.
        /// </summary>
        public void M2C_BuyPvEArticleFunc(M2C_BuyPvEArticle recvparam)
        {
            if(recvparam.iResult == 0)
            {
                GData.PlayerParams.m_MyPvEBattleData = recvparam.cMyPvEData;
                
                if(PvEWnd.m_Self != null)
                    PvEWnd.m_Self.m_PvEPointLabel.text = recvparam.cMyPvEData.iPvEPoint.ToString();
                if(PvEShopWnd.m_Self != null)
                    PvEShopWnd.m_Self.m_PvEPoint.text = recvparam.cMyPvEData.iPvEPoint.ToString();
                MainScreen.self.m_BackKeys.PlayBack(null);
            }
            else
            {
                SendNote(5323, null);
                MainScreen.self.m_BackKeys.PlayBack(null);
            }
        }

        /// <summary>
        /// Nonzero results are ignored with no message. On success the shop flag is stored first,
        /// then a confirmation is shown whose yes button calls GetRandomShopData.
        /// </summary>
        public void M2C_CheckDropRateFunc(M2C_CheckDropRate recvparam)
        {
            if(recvparam.cResult == 0)
            {
                GData.PlayerParams.m_DBShopFlag = recvparam.aDBShopFlag;
                // String 3701 fills the placeholder in format string 3703.
                string prompt = string.Format(_STRINGDATA_.GetString(3703), _STRINGDATA_.GetString(3701));
                AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1450), prompt, MainScreen.self.GetRandomShopData, null);
            }
        }

        public void M2C_GetShopFlagFunc(M2C_GetShopFlag recvparam)
        {
            // Overwrites the stored shop flag with no result check.
            GData.PlayerParams.m_DBShopFlag = recvparam.DbShopFlag;
        }

        /// <summary>
        /// A result of 0 passes the whole reply to OpenCasinoWnd. A result of 1 shows note 8902.
        /// Any other value is ignored.
        /// </summary>
        public void M2C_GetCasinoGamblerDataFunc(M2C_GetCasinoGamblerData recvparam)
        {
            if(recvparam.cResult == 0)
            {
                MainScreen.self.OpenCasinoWnd(recvparam);
            }
            else if(recvparam.cResult == 1)
            {
                SendNote(8902, null);
            }
        }

        public void M2C_CasinoGetHistoryFunc(M2C_CasinoGetHistory recvparam)
        {

            // Results outside 0 to 2 fall through the switch and show nothing.
            switch(recvparam.result)
            {
                case 0:
                    if(CasinoWnd.m_Self != null)
                    {
                        CasinoWnd.m_Self.SetHistoryDatas(recvparam.aHistoryDatas.ToList());
                    }
                    break;
                case 1:
                    SendNote(8707, null);
                    break;
                case 2:
                    SendNote(10392, null);
                    break;
            }
        }

        public void M2C_SignCasinoKnockoutFunc(M2C_SignCasinoKnockout recvparam)
        {
            switch(recvparam.result)
            {
                case 0:
                    // PlayBack runs before the casino data is updated and the success note (10354)
                    // is shown.
                    BackKeys.self.PlayBack(null);
                    if(CasinoWnd.m_Self != null)
                    {
                        // Replaces the gambler data only for the selected stage. m_nSelectStage
                        // must be a valid index into m_GamblerDatas.
                        CasinoWnd.m_Self.m_GamblerDatas[CasinoWnd.m_Self.m_nSelectStage] = recvparam.playerGamblerData;
                        CasinoWnd.m_Self.UpdateData();
                    }
                    SendNote(10354, null);
                    break;
                case 1:
                    // Failure text is built from format 10355 with a reason string: 10351 for
                    // result 1 and 8707 for result 2. Other handlers show these same two reasons
                    // as plain notes.
                    SendNote(string.Format(_STRINGDATA_.GetString(10355),
                                          _STRINGDATA_.GetString(10351)), null);
                    break;
                case 2:
                    SendNote(string.Format(_STRINGDATA_.GetString(10355),
                                          _STRINGDATA_.GetString(8707)), null);
                    break;
            }
        }

        public void M2C_GetBetFighterDataFunc(M2C_GetBetFighterData recvparam)
        {
            switch(recvparam.result)
            {
                case 0:
                    // The reply is kept in m_CasinoBackupData before the window check, so it is
                    // stored even when CasinoWnd is closed.
                    GData.PlayerParams.m_CasinoBackupData = recvparam;
                    if(CasinoWnd.m_Self != null)
                    {
                        CasinoWnd.m_Self.OpenCompetitionEvent(recvparam);
                    }
                    break;
                case 1:
                    SendNote(10351, null);
                    break;
                case 2:
                    SendNote(8707, null);
                    break;
            }
        }

        public void M2C_GamblerBetEntrantFunc(M2C_GamblerBetEntrant recvparam)
        {
            switch(recvparam.result)
            {
                case 0:
                    BackKeys.self.PlayBack(null);
                    if(BetTargetWnd.m_Self != null)
                    {
                        // DestroyWnd is called on the type, not on m_Self.
                        BetTargetWnd.DestroyWnd();
                    }
                    if(CasinoWnd.m_Self != null)
                    {
                        // Updates the selected stage's gambler data, then refreshes only the bet
                        // state, not the whole window.
                        CasinoWnd.m_Self.m_GamblerDatas[CasinoWnd.m_Self.m_nSelectStage] = recvparam.playerGamblerData;
                        CasinoWnd.m_Self.UpdateBetState();
                    }
                    if(TopEightReviewWnd.m_Self != null)
                    {
                        TopEightReviewWnd.m_Self.UpdateBetBtn();
                    }
                    SendNote(10349, null);
                    break;
                case 1:
                    SendNote(string.Format(_STRINGDATA_.GetString(10350),
                                          _STRINGDATA_.GetString(10351)), null);
                    break;
                case 2:
                    SendNote(string.Format(_STRINGDATA_.GetString(10350),
                                          _STRINGDATA_.GetString(8707)), null);
                    break;
            }

            // These two lines run after the switch for every result code, including failures and
            // unknown codes, so account resources from the reply are always applied and the UI
            // refreshed.
            GData.PlayerParams.SetAccResData(recvparam.accResData);
            ReFreshUIData();
        }

        public void M2C_GamblerGetReviewDataFunc(M2C_GamblerGetReviewData recvparam)
        {
            switch(recvparam.result)
            {
                case 0:
                    if(CasinoWnd.m_Self != null)
                    {
                        CasinoWnd.m_Self.OpenCombetitionEventForGAMING(recvparam);
                    }
                    break;
                case 1:
                    SendNote(10351, null);
                    break;
                case 2:
                    SendNote(8707, null);
                    break;
            }
        }

        public void M2C_GamblerGetResultFunc(M2C_GamblerGetResult recvparam)
        {

            switch(recvparam.result)
            {
                case 0:
                    if(CasinoWnd.m_Self != null)
                    {
                        CasinoWnd.m_Self.OpenResultArea(recvparam);
                    }
                    break;
                case 1:
                    SendNote(10351, null);
                    break;
                case 2:
                    SendNote(8707, null);
                    break;
            }
        }

        public void M2C_GamblerGetRewardFunc(M2C_GamblerGetReward recvparam)
        {
            switch(recvparam.result)
            {
                case 0:
                    // Account resources are applied before the casino window updates, so the
                    // refreshed UI already shows the reward.
                    GData.PlayerParams.SetAccResData(recvparam.aAccResData);
                    ReFreshUIData();
                    if(CasinoWnd.m_Self != null)
                    {
                        CasinoWnd.m_Self.m_GamblerDatas[CasinoWnd.m_Self.m_nSelectStage] = recvparam.playerGamblerData;
                        CasinoWnd.m_Self.UpdateData();
                        // Registers the casino window with BackKeys again after the update.
                        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.NULL, BackKeys.BackBtnType.CASINO_WND);
                    }
                    // The reward value from the reply fills format string 10358.
                    SendNote(string.Format(_STRINGDATA_.GetString(10358), recvparam.reward), null);
                    break;
                case 1:
                    SendNote(string.Format(_STRINGDATA_.GetString(10359), 
                                          _STRINGDATA_.GetString(10351)), null);
                    break;
                case 2:
                    SendNote(string.Format(_STRINGDATA_.GetString(10359),
                                          _STRINGDATA_.GetString(8707)), null);
                    break;
            }
        }

        /// <summary>
        /// Loads the MainScreen prefab only when none exists. If the main panel or the prefab is
        /// missing, MainScreen.self stays null and the next call tries again.
        /// </summary>
        public void ShowMainScreen()
        {
            if(MainScreen.self == null)
            {
                GameObject mainScreenObject = GData.dataLoadManager.LoadObject("MainScreen", "ResGUI/MainScreen/");
                if(GData.m_MainPanel != null && mainScreenObject != null)
                {
                    // The screen is put under the main panel at zero local offset before its
                    // component is cached and it is activated.
                    mainScreenObject.transform.parent = GData.m_MainPanel.transform;
                    mainScreenObject.transform.localPosition = Vector3.zero;
                    MainScreen.self = mainScreenObject.GetComponent<MainScreen>();
                    NGUITools.SetActive(mainScreenObject, true);
                }
            }
        }

        public void SendNote(uint uStringID, AlertWnd.OnCallBack callBack = null)
        {
            // Passes an empty array, so the next overload shows the string as it is, without
            // formatting.
            SendNote(uStringID, new object[]{}, callBack);
        }

        public void SendNote(uint uStringID, object[] objs, AlertWnd.OnCallBack callBack = null)
        {
            // An unknown string ID returns early and shows no alert.
            _STRINGDATA_ data = _GAMEDATA_<uint, _STRINGDATA_>.GetData(uStringID);
            if(data == null)
                return;
            string noteString = String.Empty;
            // With null or empty objs the raw string is used, so braces in it are not read as
            // placeholders. With objs {3} and text "Lv {0}", the note becomes "Lv 3".
            if(objs == null || objs.Length <= 0)
            {
                noteString = data.pString;
            }
            else
            {
                noteString = string.Format(data.pString, objs);
            }
            SendNote(noteString, callBack);
        }

        public void SendNote(string pMsg, AlertWnd.OnCallBack callBack = null)
        {
            // Every note opens an AlertWnd on the main panel at depth DEPTH_POPUP3. The callback
            // is passed through unchanged.
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), pMsg, callBack, false);
        }

        public void ReFreshUIData()
        {
            // Does nothing while MainScreen is absent. The achievement-point update and the
            // item-full check are skipped too.
            if(MainScreen.self != null)
            {
                MainScreen.self.RefreshPlayerInfo();
                    // The achievement points are set only when both the quest window list and its
                    // quest window exist.
                    if(MainScreen.self.m_QuestWndList != null && MainScreen.self.m_QuestWndList.m_QuestWnd != null)
                        MainScreen.self.m_QuestWndList.m_QuestWnd.SetAchievementPoint();
                GData.PlayerParams.CheckItemFullTip();
            }
        }

        public void Reconnect()
        {
            // Shows the connecting indicator before the connect request is posted.
            // D_ConnectingMapIDLE removes it once the connection succeeds.
            NetworkTask.ShowConnectingObject(5);
            // Connects to the IP and port saved by TitleTask, with a timeout of 10.0f.
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer(TitleTask.m_pIP, TitleTask.m_wPort, 10.0f));
            // From here the late-update handler watches NetworkTask's status until the map login
            // is sent or the connection fails.
            m_lateUpdateHandler = D_ConnectingMapIDLE;
        }

        void D_ConnectingMapIDLE()
        {
            NetworkTask networkTask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            // IDLE and Connecting do nothing, so the handler stays in place and checks again on
            // its next call.
            switch(networkTask.ConnectStatus)
            {
            case ConnectStatus.IDLE:
            case ConnectStatus.Connecting:
                break;
            case ConnectStatus.Connected:
                {
                    NetworkTask.DestroyConnectingObject();
                    // The login carries TitleTask's login ID and verify value plus the notify
                    // token.
                    C2M_MapLogin pProtocol = new C2M_MapLogin();
                    pProtocol.login_id = TitleTask.m_lLoginID;
                    pProtocol.pVerify = TitleTask.m_pVerify;
                    pProtocol.notify_token = GData.g_NotifyToken;
                    GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, pProtocol);
                    // The handler is switched right after sending, so C2M_MapLogin is posted only
                    // once per connection.
                    m_lateUpdateHandler = D_ConnectIDLEUpDate;
                    bConnected = true;
                }
                break;
            case ConnectStatus.FailedConnect:
            case ConnectStatus.DisConnected:
                {
                    // The LJ channel gets a single-button alert that leads to DisConnectAct. Other
                    // channels get the title window's connecting page and a yes/no dialog whose
                    // yes button calls GotoWebSite and whose no button calls DisConnectAct.
                    if(GData.GetChannels() == GameMainObject.Channels.LJ)
                    {
                        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550),TELRELIN.GameData._STRINGDATA_.GetString(25), DisConnectAct, false);
                    }
                    else
                    {
                        if(TitleTask.m_TitleWnd != null)
                            TitleTask.m_TitleTask.ShowTitleWnd((byte)TitleWnd.Page.Connecting);

                        // Any earlier disconnect dialog is destroyed before a new one is assigned,
                        // so at most one is referenced by m_DisConnect.
                        if(TitleTask.m_DisConnect != null)
                            UnityEngine.Object.DestroyObject(TitleTask.m_DisConnect.gameObject);

                        TitleTask.m_DisConnect = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), TELRELIN.GameData._STRINGDATA_.GetString(25), TitleTask.GotoWebSite, DisConnectAct, TELRELIN.GameData._STRINGDATA_.GetString(5538), TELRELIN.GameData._STRINGDATA_.GetString(12), false);
                    }
                    // Clearing the handler stops status checks until Reconnect is called again.
                    m_lateUpdateHandler = null;
                }
                break;
            }
        }

        void DisConnectAct()
        {
            Debug.Log("Get in DisConnectAct");
            TitleTask.DisConnectAct();
        }
    

        public void M2C_MapLogin(M2C_MapLogin protocol)
        {
            // A failed login takes the same path as the disconnect dialog's DisConnectAct choice.
            if(protocol.is_succeeded)
            {
                Debug.Log("ConnectAct");
                    
                GData.PlayerParams.LoadAnnounce(protocol.pAnnounce);

                // The announcement window is initialised only outside Japan, and only if it
                // exists. MainScreen.self must already be set.
                if(MainScreen.self.m_AnnounceWnd != null && !GData.CheckCountry_JP())
                    MainScreen.self.m_AnnounceWnd.Init();
                    
                GData.PlayerParams.LoadSelfData(protocol.SelfData);
                
                // These flags tell MainWnd which daily, weekly, special and new-player gift
                // windows to show.
                MainWnd.m_bShowDailyGiftWnd = protocol.is_daily_first;
                MainWnd.m_bShowWeeklyGiftWnd = protocol.is_weekly_first;
                MainWnd.m_bShowSpDailyGiftWnd = protocol.cGetSpDaily;
                MainWnd.m_bShowNewHandDailylGiftWnd = protocol.cGetNewHandDaily;
                MainWnd.m_nUnloginDay = protocol.UnloginDay;

                AccChargeWnd.LoadAccChargeGift(protocol.accChargeGifts);
                ShoppingChargeWnd.LoadAccShoppingCharge(protocol.accShoppingChargeGifts);

                GData.PlayerParams.m_lSystemSwitch = protocol.lSystemSwitch;
                
                GData.PlayerParams.m_DailyGiftData = protocol.aDailyGiftData;
                GData.PlayerParams.m_SpecialDailySchedule = protocol.SpecialDailyGiftSchedules;
                GData.PlayerParams.LoadNewHandDailySchedule(protocol.NewHandDailyGiftSchedules);
                // Note 81 is shown only after all login data has been loaded.
                SendNote(81);
            }
            else
            {
                Debug.Log("DisConnectAct");
                DisConnectAct();
            }
        }

        private void OpenMeltingPotWnd()
        {
            // Hides the mail window and registers the mail-to-melting-pot pair with BackKeys
            // before opening the melting pot.
            MainScreen.self.m_MailWnd.gameObject.SetActive(false);
            MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.MAIL_WND, BackKeys.BackBtnType.HERO_MELTING_POT_WND);
            MainScreen.self.OpenMeltingPotWnd();
        }

        /// <summary>
        /// Refreshes only the buy windows that are open. The random shop is fetched again through
        /// GetRandomShopData, while the charm and casino labels are set from SelfData.
        /// </summary>
        public void RefreshAllBuyItemWnd()
        {
            if(RandomShopWnd.m_Self != null)
            {
                MainScreen.self.GetRandomShopData(null);
            }

            if(CharmShopWnd.m_Self != null)
            {
                CharmShopWnd.m_Self.m_CharmNumber.text = GData.PlayerParams.m_SelfData.nCharms.ToString();
            }

            if(CasinoShopWnd.m_Self != null)
            {
                CasinoShopWnd.m_Self.m_CasinoCoin.text = GData.PlayerParams.m_SelfData.nCasinoCoin.ToString();
            }

            if(CasinoWnd.m_Self != null)
            {
                CasinoWnd.m_Self.m_CasinoCoin.text = GData.PlayerParams.m_SelfData.nCasinoCoin.ToString();
            }
        }

        public void GoToChargePoint()
        {
            // Joins strings 4313 and 4331 with a newline. The yes button, labelled 75, goes to
            // GoBuyPointWnd, and the no button, labelled 76, has no callback.
            string note = _STRINGDATA_.GetString(4313);
            note += "\n" + _STRINGDATA_.GetString(4331);

            AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1300), note, MainScreen.self.m_MenuTitle.GoBuyPointWnd, null,
                              _STRINGDATA_.GetString(75), _STRINGDATA_.GetString(76));
        }
    }
}
