/*
 * Handlers that each take a received ProtocolBase, unpack its Data into a matching packet object,
 * copy the carried data into the shared GData.PlayerParams store, and then refresh whichever
 * windows are open. Windows are reached through static m_Self fields or MainScreen.self, and a
 * null check on each decides whether that window is updated. Data is usually stored before the
 * result code is examined, so error replies still overwrite local state. After that, the result
 * either drives UI refreshes or shows a note chosen by a string ID through SendNote. The item
 * handlers must compute havenewslot before calling LoadItemData, because the comparison uses the
 * item count held before the load.
 */
using UnityEngine;
using System;
using TELRELIN.NetworkTasks;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;

namespace Oblefen.Tasks
{
    public partial class MainTask : FY.Tasks.Base.Task
    {
        /// <summary>
        /// Entry, resource and points data are stored before ReFreshUIData so the refresh reads the
        /// new values. The open window then receives the same UpdateData object in the slot given
        /// by cAdvantureIndex.
        /// </summary>
        public void M2C_AdvantureAddSpeed(ProtocolBase protocol)
        {
            M2C_AdvantureAddSpeed retProtocol = new M2C_AdvantureAddSpeed();
            retProtocol.Unpack(protocol.Data);
            GData.PlayerParams.SetAccResData(retProtocol.accResData);
            GData.PlayerParams.UpdateAdvanture(retProtocol.UpdateData);
            GData.PlayerParams.SetPointsData(retProtocol.pointsData);
            ReFreshUIData();

            // PlayerParams is updated even when the window is closed, so a window opened later
            // still reads the current data.
            if (MainScreen.self.m_AdvantureWnd != null)
            {
                // cAdvantureIndex picks the list slot directly. Assigning the data and then
                // calling SetData keeps the slot's stored record and its display in step.
                MainScreen.self.m_AdvantureWnd.AdvantureList[retProtocol.UpdateData.cAdvantureIndex].m_AdvantureDBData = retProtocol.UpdateData;
                MainScreen.self.m_AdvantureWnd.AdvantureList[retProtocol.UpdateData.cAdvantureIndex].SetData();
            }
        }
        //更換主角
        public void M2C_ChangeMainHeroFunc(ProtocolBase protocol)
        {
            // Hero data is loaded before the result is checked, so any reply, including an error,
            // replaces the stored hero data.
            M2C_ChangeMainHero retProtocol = new M2C_ChangeMainHero();
            retProtocol.Unpack(protocol.Data);
            GData.PlayerParams.UpdateHeroData(retProtocol.HeroDatas);
            // On OK, the change window is refreshed if it is open, and SetMainHeroPic runs as a
            // coroutine on MainScreen. Error results only show notes, and two of them share the
            // same string ID. A result not listed here does nothing beyond the data load.
            switch (retProtocol.GetAndSetResult)
            {
                case M2C_ChangeMainHero.RESULT.OK:
                    if (MainScreen.self.m_ChangeMainHeroWnd != null)
                    {
                        MainScreen.self.m_ChangeMainHeroWnd.UpdateDate();
                    }
                    MainScreen.self.StartCoroutine(MainScreen.self.SetMainHeroPic());
                    break;
                case M2C_ChangeMainHero.RESULT.ERROR_BAG_FULL:
                    SendNote(5216, null);
                    break;
                case M2C_ChangeMainHero.RESULT.ERROR_HERO_NOT_FOUND:
                    SendNote(1409, null);
                    break;
                case M2C_ChangeMainHero.RESULT.ERROR_HERO_IS_USING:
                    SendNote(1409, null);
                    break;
            }
        }
        //JP計費儲值啟動
        public void M2C_JPBillingCheckConnect(ProtocolBase protocol)
        {
            // Nothing from the payload is read. Receiving the packet is what triggers GoAskToBuy
            // on the buy-points window, and only while that window exists.
            M2C_JPBillingCheckConnect retProtocol = new M2C_JPBillingCheckConnect();
            retProtocol.Unpack(protocol.Data);
            if (BuyPointWnd.m_Self != null)
            {
                BuyPointWnd.m_Self.GoAskToBuy();
            }
        }
        //使用道具
        public void M2C_UseItemFunc(ProtocolBase protocol)
        {
            // On OK, data is stored first and then exactly one window from an else-if chain is
            // refreshed. After the chain, flags and notes that apply in every case follow. Each
            // error result maps to a string-ID note, except ERROR_POINT.
            M2C_UseItem retProtocol = new M2C_UseItem();
            retProtocol.Unpack(protocol.Data);
            switch (retProtocol.GetAndSetResult)
            {
                case M2C_UseItem.RESULT.OK:
                    GData.PlayerParams.SetAccResData(retProtocol.aAccResData);

                    // The counts are compared before LoadItemData replaces m_ItemDatas. For
                    // example, 20 items held and 21 received sets havenewslot to true, which tells
                    // CreateItemObjs that the slot count changed. Receiving fewer items also sets
                    // it.
                    bool havenewslot = false;
                    if (retProtocol.UpdateItem.Length != GData.PlayerParams.m_ItemDatas.Count)
                    {
                        havenewslot = true;
                    }
                    // Items, hero data and shop data are all loaded before ReFreshUIData so the
                    // refresh sees every change at once.
                    GData.PlayerParams.LoadItemData(retProtocol.UpdateItem);
                    GData.PlayerParams.m_ReloadItem = true;
                    GData.PlayerParams.UpdateHeroData(retProtocol.UpdateHeroDatas);
                    GData.PlayerParams.LoadShopData(retProtocol.UpdateShopDatas);
                    ReFreshUIData();

                    // Because this is an else-if chain, only the first open window in this order
                    // is refreshed: ItemMenu, the shop windows, the invite window, the hero
                    // window, then the daily gift window. For example, with both ItemMenu and
                    // CharmShopWnd open, only ItemMenu is updated.
                    if (ItemMenu.m_Self != null)
                    {
                        ItemMenu.m_Self.UpdateItemNum();
                        // The add-slot button is hidden once the bought count for that product
                        // reaches its limit. For example, with a limit of 5 and a count of 5 it is
                        // hidden. Nothing here shows it again.
                        if (GData.PlayerParams.GetShopItemNum(ItemMenu.m_Self.m_ShopItem.uShopProductID) >= ItemMenu.m_Self.m_ShopItem.uShopProductLimit)
                        {
                            ItemMenu.m_Self.m_AddItemSlotBtn.gameObject.SetActive(false);
                        }
                        // Item objects are rebuilt and hero draws are shown only when ItemDataWnd
                        // is open as well as ItemMenu.
                        if (ItemDataWnd.m_Self != null)
                        {
                            ItemMenu.m_Self.CreateItemObjs(havenewslot);
                            ItemDataWnd.m_Self.SellOrUseItemUpdateData();
                            // A non-empty hero array means the item produced heroes, and it is
                            // handed to the window's M2C_DrawCard. Every shop branch below follows
                            // the same rule.
                            if (retProtocol.UpdateHeroDatas.Length > 0)
                            {//使用袖珍彩虹機召喚英雄
                                ItemMenu.m_Self.M2C_DrawCard(retProtocol.UpdateHeroDatas);
                            }
                        }
                    }
                    else if (CharmShopWnd.m_Self != null)
                    {
                        if (retProtocol.UpdateHeroDatas.Length > 0)
                        {
                            CharmShopWnd.m_Self.M2C_DrawCard(retProtocol.UpdateHeroDatas);
                        }
                        // The item shop is rebuilt only when the first charm item object is
                        // active.
                        if (CharmShopWnd.m_Self.m_CharmItemObject[0].activeSelf)
                            CharmShopWnd.m_Self.InitItemShop();
                    }
                    else if (CasinoShopWnd.m_Self != null)
                    {//兌換所
                        if (retProtocol.UpdateHeroDatas.Length > 0)
                        {
                            CasinoShopWnd.m_Self.M2C_DrawCard(retProtocol.UpdateHeroDatas);
                        }
                        // After any draw, the exchange window rebuilds its shop objects so the
                        // listed items match the reloaded shop data.
                        CasinoShopWnd.m_Self.CreateShopObj();
                    }
                    else if (EventShopWnd.m_Self != null)
                    {
                        if (retProtocol.UpdateHeroDatas.Length > 0)
                        {
                            EventShopWnd.m_Self.M2C_DrawCard(retProtocol.UpdateHeroDatas);
                        }
                        EventShopWnd.m_Self.CreateShopObj();
                    }
                    else if (BuyShopWnd.m_Self != null)
                    {//點券商店
                        if (retProtocol.UpdateHeroDatas.Length > 0)
                        {
                            BuyShopWnd.m_Self.M2C_DrawCard(retProtocol.UpdateHeroDatas);
                        }
                        BuyShopWnd.m_Self.CreateShopObj();
                    }
                    else if (RandomShopWnd.m_Self != null)
                    {//每日特惠
                        // This branch only shows draws and does not rebuild shop objects, unlike
                        // the other shop branches.
                        if (retProtocol.UpdateHeroDatas.Length > 0)
                        {
                            RandomShopWnd.m_Self.M2C_DrawCard(retProtocol.UpdateHeroDatas);
                        }
                    }
                    else if (PvPShopWnd.m_Self != null)
                    {
                        if (retProtocol.UpdateHeroDatas.Length > 0)
                        {
                            PvPShopWnd.m_Self.M2C_DrawCard(retProtocol.UpdateHeroDatas);
                        }
                        PvPShopWnd.m_Self.CreateShopObj();
                    }
                    else if (PvEShopWnd.m_Self != null)
                    {
                        if (retProtocol.UpdateHeroDatas.Length > 0)
                        {
                            PvEShopWnd.m_Self.M2C_DrawCard(retProtocol.UpdateHeroDatas);
                        }
                        PvEShopWnd.m_Self.CreateShopObj();
                    }
                    else if (InviteFriendBattleWnd.m_Self != null)
                    {
                        // When the invite window is the first one open, the handler steps back
                        // through BackKeys instead of refreshing anything.
                        BackKeys.self.PlayBack(null);
                    }
                    else if (MainScreen.self.m_HeroWnd != null)
                    {
                        // This applies the same slot-limit rule as ItemMenu, using the hero
                        // window's own shop product and button.
                        if (MainScreen.self.m_HeroWnd.m_HeroSelectWnd2 != null)
                        {
                            MainScreen.self.m_HeroWnd.m_HeroSelectWnd2.UpdateHeroNum();
                        }
                        if (GData.PlayerParams.GetShopItemNum(MainScreen.self.m_HeroWnd.m_ShopItem.uShopProductID) >= MainScreen.self.m_HeroWnd.m_ShopItem.uShopProductLimit)
                        {
                            MainScreen.self.m_HeroWnd.m_AddHeroSlotBtn.gameObject.SetActive(false);
                        }
                    }
                    else if (MainScreen.self.m_DailyGiftWnd != null && MainScreen.self.m_DailyGiftWnd.gameObject.activeInHierarchy)
                    {
                        MainScreen.self.m_DailyGiftWnd.UpdateDailyGift();
                        MainScreen.self.m_DailyGiftWnd.AfterBuySignTicket();
                    }

                    // This flag is set for every OK result, outside the chain, so it is set
                    // whichever window was handled.
                    MainScreen.self.m_bUpdateQuestData = true;
                    // This check is separate from the chain, so an open SelectNumWnd also triggers
                    // a step back through BackKeys.
                    if (SelectNumWnd.m_Self != null)
                    {
                        BackKeys.self.PlayBack(null);
                    }
                    // The server comment is shown only when no heroes came back and the comment is
                    // not empty. When heroes are returned, the draw display is shown instead.
                    // RefreshAllBuyItemWnd runs before the note.
                    if (retProtocol.UpdateHeroDatas.Length == 0 && retProtocol.pComment != string.Empty)
                    {
                        RefreshAllBuyItemWnd();
                        SendNote(retProtocol.pComment, null);
                    }
                    break;
                case M2C_UseItem.RESULT.ERROR_ITEM_NOT_USE_GIFT:
                    SendNote(5323, null);
                    break;
                case M2C_UseItem.RESULT.ERROR_HERO_IS_MAX:
                    SendNote(4916, null);
                    break;
                case M2C_UseItem.RESULT.ERROR_HEROUSE_BAG_FULL:
                    SendNote(4917, null);
                    break;
                case M2C_UseItem.RESULT.ERROR_ITEM_BAG_FULL:
                    SendNote(4918, null);
                    break;
                case M2C_UseItem.RESULT.ERROR_NEW_HAND:
                    SendNote(1219, null);
                    break;
                case M2C_UseItem.RESULT.ERROR_NOT_EXIST_MATERIAL:
                    SendNote(1220, null);
                    break;
                case M2C_UseItem.RESULT.ERROR_NOT_EXIST_TARGET:
                    SendNote(1221, null);
                    break;
                case M2C_UseItem.RESULT.ERROR_NOT_MATCH:
                    SendNote(1222, null);
                    break;
                // A point shortage opens the charge flow through GoToChargePoint rather than
                // showing a note.
                case M2C_UseItem.RESULT.ERROR_POINT:
                    GoToChargePoint();
                    break;
            }
        }
        //購買角色 背包格子 道具
        public void M2C_BuyShopItem(ProtocolBase protocol)
        {
            // Nothing from the payload is stored here. The handler closes the resend state of
            // ReloadWnd and then refreshes open windows. Each check below is a separate if rather
            // than an else-if, so several open windows can all update.
            M2C_BuyShopItem retProtocol = new M2C_BuyShopItem();
            retProtocol.Unpack(protocol.Data);
            if (ReloadWnd.m_Self != null)
            {
                ReloadWnd.m_Self.CloseResend();
            }
            // The hero branch needs the hero window to exist and its select window to be active in
            // the hierarchy.
            if (MainScreen.self.m_HeroWnd != null && MainScreen.self.m_HeroWnd.m_HeroSelectWnd2.gameObject.activeInHierarchy)
            {//多一個英雄欄位
                MainScreen.self.m_HeroWnd.m_HeroSelectWnd2.UpdateHeroNum();
                // This applies the same limit rule as the item handler: the add-hero-slot button
                // is hidden once the bought count reaches uShopProductLimit.
                if (GData.PlayerParams.GetShopItemNum(MainScreen.self.m_HeroWnd.m_ShopItem.uShopProductID) >= MainScreen.self.m_HeroWnd.m_ShopItem.uShopProductLimit)
                {
                    MainScreen.self.m_HeroWnd.m_AddHeroSlotBtn.gameObject.SetActive(false);
                }
            }
            if (ItemMenu.m_Self != null)
            {
                ItemMenu.m_Self.UpdateItemNum();
                if (GData.PlayerParams.GetShopItemNum(ItemMenu.m_Self.m_ShopItem.uShopProductID) >= ItemMenu.m_Self.m_ShopItem.uShopProductLimit)
                {
                    ItemMenu.m_Self.m_AddItemSlotBtn.gameObject.SetActive(false);
                }
            }
            // The melting pot window recomputes its recycling points after a purchase.
            if (ItemMeltingPotWnd.m_Self != null)
            {
                ItemMeltingPotWnd.m_Self.UpdateRecyclingPoint();
            }
            if (MainScreen.self.m_DailyGiftWnd != null && MainScreen.self.m_DailyGiftWnd.gameObject.activeInHierarchy)
            {//每日禮物 -特惠商品
                MainScreen.self.m_DailyGiftWnd.UpdateDailyGift();
                MainScreen.self.m_DailyGiftWnd.AfterBuySignTicket();
            }
        }
        public void M2C_InjectionItemFunc(ProtocolBase protocol)
        {
            // Resources and items are loaded before cResult is read, so either result updates
            // local data. cResult is a plain number: 0 is success and 1 shows a note. Any other
            // value only refreshes the data.
            M2C_InjectionItem retProtocol = new M2C_InjectionItem();
            retProtocol.Unpack(protocol.Data);
            GData.PlayerParams.SetAccResData(retProtocol.aAccResData);

            // This is computed before LoadItemData for the same reason as in M2C_UseItemFunc: it
            // compares the incoming count with the count held before the load.
            bool havenewslot = false;
            if (retProtocol.UpdateItem.Length != GData.PlayerParams.m_ItemDatas.Count)
            {
                havenewslot = true;
            }
            GData.PlayerParams.LoadItemData(retProtocol.UpdateItem);
            ReFreshUIData();
            switch (retProtocol.cResult)
            {
                case 0:
                    if (ItemMenu.m_Self != null && ItemDataWnd.m_Self != null)
                    {
                        ItemMenu.m_Self.CreateItemObjs(havenewslot);
                        ItemDataWnd.m_Self.SellOrUseItemUpdateData();
                    }
                    // The rank-up window reapplies its current hero so the displayed values
                    // reflect the new items. This check is separate from the one above, so
                    // ItemDataWnd can be refreshed by both.
                    if (MainScreen.self.m_HeroWnd != null && HeroRankUpWnd.m_Self != null)
                    {
                        HeroRankUpWnd.m_Self.SetRankUpHero(HeroRankUpWnd.m_Self.m_RankUpHeroDBData);
                        if (ItemDataWnd.m_Self != null)
                        {
                            ItemDataWnd.m_Self.SellOrUseItemUpdateData();
                        }
                    }
                    SendNote(4934, null);
                    break;
                case 1:
                    SendNote(5216, null);
                    break;
            }
        }
        //賣道具
        public void M2C_SellItemFunc(ProtocolBase protocol)
        {
            // This follows the same flow as M2C_InjectionItemFunc, but the result is an enum, and
            // on OK note 4913 is shown.
            M2C_SellItem retProtocol = new M2C_SellItem();
            retProtocol.Unpack(protocol.Data);
            GData.PlayerParams.SetAccResData(retProtocol.aAccResData);

            bool havenewslot = false;
            if (retProtocol.UpdateItem.Length != GData.PlayerParams.m_ItemDatas.Count)
            {
                havenewslot = true;
            }
            GData.PlayerParams.LoadItemData(retProtocol.UpdateItem);
            ReFreshUIData();
            switch (retProtocol.GetAndSetResult)
            {
                case M2C_SellItem.RESULT.OK:
                    if (ItemMenu.m_Self != null && ItemDataWnd.m_Self != null)
                    {
                        ItemMenu.m_Self.CreateItemObjs(havenewslot);
                        ItemDataWnd.m_Self.SellOrUseItemUpdateData();
                    }
                    if (MainScreen.self.m_HeroWnd != null && HeroRankUpWnd.m_Self != null)
                    {
                        HeroRankUpWnd.m_Self.SetRankUpHero(HeroRankUpWnd.m_Self.m_RankUpHeroDBData);
                        if (ItemDataWnd.m_Self != null)
                        {
                            ItemDataWnd.m_Self.SellOrUseItemUpdateData();
                        }
                    }
                    SendNote(4913, null);
                    break;
                case M2C_SellItem.RESULT.ERROR_EXIST:
                    SendNote(5216, null);
                    break;
            }
        }
        //贈送
        //接受
        public void M2C_FriendTicketFunc(ProtocolBase protocol)
        {
            // nLink is read before and after the loads, so the OK note shows how much it changed.
            // For example, 30 before and 45 after formats 15 into string 5253.
            M2C_FriendTicket retProtocol = new M2C_FriendTicket();
            retProtocol.Unpack(protocol.Data);
            int oldlink = GData.PlayerParams.m_SelfData.nLink;
            GData.PlayerParams.LoadFriendData(retProtocol.FriendData);
            GData.PlayerParams.SetAccResData(retProtocol.aAccResData);
            GData.PlayerParams.LoadItemData(retProtocol.UpdateItem);
            GData.PlayerParams.m_ReloadItem = true;
            int newlink = GData.PlayerParams.m_SelfData.nLink;
            ReFreshUIData();
            switch (retProtocol.GetAndSetResult)
            {
                // Items are marked for reload and the UI is refreshed before the switch, so error
                // results also keep the loaded friend, resource and item data.
                case M2C_FriendTicket.RESULT.OK:
                    if (MainScreen.self.m_FriendWnd != null)
                    {
                        MainScreen.self.m_FriendWnd.UpdateFriendList();
                    }
                    SendNote(string.Format(_STRINGDATA_.GetString(5253), (newlink - oldlink)), null);
                    break;
                case M2C_FriendTicket.RESULT.ERROR_GET_LIMIT:
                    SendNote(5216, null);
                    break;
                case M2C_FriendTicket.RESULT.ERROR_SP_NOT_ENOUGH:
                    // String 5252 is followed by the name of item 2001 looked up from _ITEMDATA_.
                    // The next case does the same with item 2002.
                    SendNote(_STRINGDATA_.GetString(5252) + _GAMEDATA_<uint, _ITEMDATA_>.GetData(2001u).pName, null);
                    break;
                case M2C_FriendTicket.RESULT.ERROR_LIMIT_SP_NOT_ENOUGH:
                    SendNote(_STRINGDATA_.GetString(5252) + _GAMEDATA_<uint, _ITEMDATA_>.GetData(2002u).pName, null);
                    break;
                case M2C_FriendTicket.RESULT.ERROR_SEND:
                    SendNote(5246, null);
                    break;
                case M2C_FriendTicket.RESULT.ERROR_IS_WIZARD:
                    SendNote(5254, null);
                    break;
            }
        }
        //推舉好友
        public void M2C_PushFriendFunc(ProtocolBase protocol)
        {
            // Friend and resource data are stored before the result is checked. OK and
            // ERROR_NO_FRIEND run the same steps: refresh the list, show note 5130 and set the
            // quest flag. OK passes nAPadd as the format argument, while ERROR_NO_FRIEND passes 0.
            M2C_PushFriend retProtocol = new M2C_PushFriend();
            retProtocol.Unpack(protocol.Data);
            GData.PlayerParams.LoadFriendData(retProtocol.FriendData);
            GData.PlayerParams.SetAccResData(retProtocol.aAccResData);
            ReFreshUIData();
            switch (retProtocol.GetAndSetResult)
            {
                case M2C_PushFriend.RESULT.OK:
                    if (MainScreen.self.m_FriendWnd != null)
                    {
                        MainScreen.self.m_FriendWnd.UpdateFriendList();
                    }
                    SendNote(5130, new object[] { retProtocol.nAPadd }, null);
                    MainScreen.self.m_bUpdateQuestData = true;
                    break;
                case M2C_PushFriend.RESULT.ERROR_EXIST:
                    SendNote(5216, null);
                    break;
                // A missing castle only shows a note, and it does not set the quest flag.
                case M2C_PushFriend.RESULT.ERROR_NO_CASTLES:
                    SendNote(5205, null);
                    break;
                case M2C_PushFriend.RESULT.ERROR_NO_FRIEND:
                    if (MainScreen.self.m_FriendWnd != null)
                    {
                        MainScreen.self.m_FriendWnd.UpdateFriendList();
                    }
                    SendNote(5130, new object[] { 0 }, null);
                    MainScreen.self.m_bUpdateQuestData = true;
                    break;
            }
        }
        //請求交友 -接受
        public void M2C_AddNewFriendFunc(ProtocolBase protocol)
        {
            // Friend data is loaded before the switch, so every result updates the stored list. OK
            // and ERROR_FRIEND2_STACK_FULL share one path that picks the first match among the
            // friend window, the ranking board, and the new-hand step flag.
            M2C_AddNewFriend retProtocol = new M2C_AddNewFriend();
            retProtocol.Unpack(protocol.Data);
            GData.PlayerParams.LoadFriendData(retProtocol.FriendDatas);
            switch (retProtocol.GetAndSetResult)
            {
                case M2C_AddNewFriend.RESULT.OK:
                case M2C_AddNewFriend.RESULT.ERROR_FRIEND2_STACK_FULL:
                    if (MainScreen.self.m_FriendWnd != null)
                    {
                        // The tip is destroyed before the list refresh, and the input status shows
                        // string 5243.
                        FriendDataTip.DestroyWnd();
                        MainScreen.self.m_FriendWnd.UpdateFriendList();
                        MainScreen.self.m_FriendWnd.SetInputStatus(5243);
                    }
                    else if (RankingBoardWnd.m_Self != null)
                    {
                        // From the ranking board, the handler closes the tip, steps back, and asks
                        // for the ranking again using the board's current nowType cast to a byte,
                        // so the board reloads.
                        FriendDataTip.DestroyWnd();
                        BackKeys.self.PlayBack(null);
                        NetworkTask.PostPacket(new C2M_GetRanking { eType = (byte)RankingBoardWnd.m_Self.nowType });
                        SendNote(5243, null);
                    }
                    else if (GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.STEP_CHALLENGER))
                    {
                        if (MainScreen.self.m_BattleWnd != null)
                        {
                            if (MainScreen.self.m_BattleWnd.m_BattleReportWnd != null)
                            {
                                // When a battle report window is open, its ExecutePhase is passed
                                // as the second argument to SendNote.
                                SendNote(5243, MainScreen.self.m_BattleWnd.m_BattleReportWnd.ExecutePhase);
                            }
                            else
                            {
                                SendNote(5243, null);
                            }
                        }
                        else
                        {
                            SendNote(5243, null);
                        }
                    }
                    break;
                // Each error case has the same shape: the friend window shows the string ID as its
                // input status; otherwise a note is sent, with the report's ExecutePhase when a
                // battle report is open. Unlike the success path, these do not depend on the
                // new-hand flag.
                case M2C_AddNewFriend.RESULT.ERROR_YOUR_SELF:
                    if (MainScreen.self.m_FriendWnd != null)
                    {
                        MainScreen.self.m_FriendWnd.SetInputStatus(5245);
                    }
                    else if (MainScreen.self.m_BattleWnd != null)
                    {
                        if (MainScreen.self.m_BattleWnd.m_BattleReportWnd != null)
                        {
                            SendNote(5245, MainScreen.self.m_BattleWnd.m_BattleReportWnd.ExecutePhase);
                        }
                        else
                        {
                            SendNote(5245, null);
                        }
                    }
                    else
                    {
                        SendNote(5245, null);
                    }
                    break;
                // This is the same pattern as above, using string 4312.
                case M2C_AddNewFriend.RESULT.ERROR_EXIST_FRIEND:
                    if (MainScreen.self.m_FriendWnd != null)
                    {
                        MainScreen.self.m_FriendWnd.SetInputStatus(4312);
                    }
                    else if (MainScreen.self.m_BattleWnd != null)
                    {
                        if (MainScreen.self.m_BattleWnd.m_BattleReportWnd != null)
                        {
                            SendNote(4312, MainScreen.self.m_BattleWnd.m_BattleReportWnd.ExecutePhase);
                        }
                        else
                        {
                            SendNote(4312, null);
                        }
                    }
                    else
                    {
                        SendNote(4312, null);
                    }
                    break;
                // This is the same pattern, using string 5246.
                case M2C_AddNewFriend.RESULT.ERROR_REQUEST:
                    if (MainScreen.self.m_FriendWnd != null)
                    {
                        MainScreen.self.m_FriendWnd.SetInputStatus(5246);
                    }
                    else if (MainScreen.self.m_BattleWnd != null)
                    {
                        if (MainScreen.self.m_BattleWnd.m_BattleReportWnd != null)
                        {
                            SendNote(5246, MainScreen.self.m_BattleWnd.m_BattleReportWnd.ExecutePhase);
                        }
                        else
                        {
                            SendNote(5246, null);
                        }
                    }
                    else
                    {
                        SendNote(5246, null);
                    }
                    break;
                // This is the same pattern, using string 5217.
                case M2C_AddNewFriend.RESULT.ERROR_REQUEST_MAX:
                    if (MainScreen.self.m_FriendWnd != null)
                    {
                        MainScreen.self.m_FriendWnd.SetInputStatus(5217);
                    }
                    else if (MainScreen.self.m_BattleWnd != null)
                    {
                        if (MainScreen.self.m_BattleWnd.m_BattleReportWnd != null)
                        {
                            SendNote(5217, MainScreen.self.m_BattleWnd.m_BattleReportWnd.ExecutePhase);
                        }
                        else
                        {
                            SendNote(5217, null);
                        }
                    }
                    else
                    {
                        SendNote(5217, null);
                    }
                    break;
            }
        }
        //取得隨機好友
        public void M2C_GetRandomFriend(ProtocolBase protocol)
        {
            // The random list is cleared and refilled from the packet. The next allowed update is
            // set 10 minutes ahead of server time: 10 × TicksPerMinute, that is 10 × 600,000,000 =
            // 6,000,000,000 ticks.
            M2C_GetRandomFriend retProtocol = new M2C_GetRandomFriend();
            retProtocol.Unpack(protocol.Data);
            GData.PlayerParams.m_RandomFriendDatas.Clear();
            GData.PlayerParams.lNextUpdateRandomFriendTime = GData.PlayerParams.GetServerTimeTicks() + (10 * System.TimeSpan.TicksPerMinute);
            //亂數好友數據
            foreach (CLIENT_FRIEND_DATA randomFriendData in retProtocol.RandomFriends)
            {
                // Entries are keyed by the invite ID derived from each friend's lFAid, not by
                // lFAid itself.
                long inviteId = SVR_DEFINE.LoginID2InviteID(randomFriendData.dbFriendData.lFAid);
                GData.PlayerParams.m_RandomFriendDatas.Add(inviteId, randomFriendData);
            }
            // Only OPEN_FRIEND_SELECT_WND refreshes a window, calling the friend window's
            // UpdateRandomFriendData with false. Other values only update the stored data.
            switch (retProtocol.GetAndSetOpenWhat)
            {
                case C2M_GetRandomFriend.OPEN_WHAT.OPEN_FRIEND_SELECT_WND:
                    MainScreen.self.m_FriendWnd.UpdateRandomFriendData(false);
                    break;
            }
        }
        //獲取邀請好友
        public void M2C_GetInviteBattleFriend(ProtocolBase protocol)
        {
            // The static g_FriendDatas is rebuilt on every reply, so it holds only this packet's
            // friends even when the window is closed.
            M2C_GetInviteBattleFriend retProtocol = new M2C_GetInviteBattleFriend();
            retProtocol.Unpack(protocol.Data);
            InviteFriendBattleWnd.g_FriendDatas.Clear();
            foreach (CLIENT_FRIEND_DATA friendData in retProtocol.Friends)
            {
                long inviteId = SVR_DEFINE.LoginID2InviteID(friendData.dbFriendData.lFAid);
                // When two friends map to the same invite ID, the first one is kept and later ones
                // are skipped.
                if (!InviteFriendBattleWnd.g_FriendDatas.ContainsKey(inviteId))
                {
                    InviteFriendBattleWnd.g_FriendDatas.Add(inviteId, friendData);
                }
            }

            // The window is shown and the packet's stamp is stored only while the invite window
            // exists.
            if (InviteFriendBattleWnd.m_Self != null)
            {
                InviteFriendBattleWnd.m_Self.ObjShow(true);
                InviteFriendBattleWnd.g_stamp = retProtocol.stamp;
                // When the boss fight window and the party window's hero select are both open, the
                // hero select is hidden so the invite list is not covered.
                if (BossFightWnd.m_Self != null && AlertPartyWnd.m_Self != null && AlertPartyWnd.m_Self.m_PartyObj.m_HeroSelectWnd != null)
                {
                    AlertPartyWnd.m_Self.m_PartyObj.m_HeroSelectWnd.gameObject.SetActive(false);
                }
            }


            // The resend states of the new-hand and reload windows are closed whether or not the
            // invite window is open.
            if (NewHandWnd.m_Self != null)
            {
                NewHandWnd.m_Self.CloseResend();
            }
            if (ReloadWnd.m_Self != null)
            {
                ReloadWnd.m_Self.CloseResend();
            }
        }
    }
}
