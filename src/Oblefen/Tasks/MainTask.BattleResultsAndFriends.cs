/*
 * Handles server replies on the partial MainTask: boss-fight rank rewards, battle creation and
 * verification (boss, point collection, normal, challenge and PvE), adventures, the event book,
 * friend requests and the link box. Most handlers unpack the ProtocolBase Data into the matching
 * M2C_ type and switch on its result code. Success updates GData.PlayerParams and refreshes
 * whichever windows are open, found through MainScreen.self fields or GeneralWnd<T>.m_Self.
 * Failures show a string-table note by id through SendNote, and result codes with no case do
 * nothing. The challenge handler receives its packet already unpacked.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

using FY;
using TELRELIN.Network;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using FY.Tasks.Base;
using FY.Battle;

namespace Oblefen.Tasks
{
	// 以下为 Main Task 逻辑函数

    public partial class MainTask
    {
        /// <summary>
        /// Personal rank reward. On result 0 it replaces the stored boss data and items and then
        /// sets m_ReloadItem; an open BossFightWnd gets personitemID with true, where the guild
        /// handler below passes guilditemID with false. Codes 1 to 4 each map to a note.
        /// </summary>
        public void M2C_GetBossFightRankRewardFunc( ProtocolBase protocol )
        {
            M2C_GetBossFightRankReward recvparam = new M2C_GetBossFightRankReward();
            recvparam.Unpack( protocol.Data );
            // The case order (4 before 3) does not matter; each code has its own note, and 2
            // reuses 5323 as several handlers here do.
            switch( recvparam.bResult )
            {
                case 0:
                    GData.PlayerParams.m_DBBossFightData = recvparam.aBossData;
                    GData.PlayerParams.LoadItemData( recvparam.aAllItems );
                    GData.PlayerParams.m_ReloadItem = true;
                    if( null != GeneralWnd<BossFightWnd>.m_Self )
                    {
                        GeneralWnd<BossFightWnd>.m_Self.ReSetClearRankRewardWnd( recvparam.personitemID, true );
                    }
                    break;
                case 1:
                    SendNote( 9045 );
                    break;
                case 2:
                    SendNote( 5323 );
                    break;
                case 4:
                    SendNote( 9046 );
                    break;
                case 3:
                    SendNote( 8925 );
                    break;
            }
        }
        
        /// <summary>
        /// Same flow and notes as the personal reward handler above; only the item id and the false
        /// flag passed to ReSetClearRankRewardWnd differ.
        /// </summary>
        public void M2C_GetBossFightGuildRankRewardFunc(ProtocolBase protocol)
        {
            M2C_GetBossFightGuildRankReward recvparam = new M2C_GetBossFightGuildRankReward();
            recvparam.Unpack( protocol.Data );
            switch( recvparam.bResult )
            {
                case 0:
                    GData.PlayerParams.m_DBBossFightData = recvparam.aBossData;
                    GData.PlayerParams.LoadItemData( recvparam.aAllItems );
                    GData.PlayerParams.m_ReloadItem = true;
                    if( null != GeneralWnd<BossFightWnd>.m_Self )
                    {
                        GeneralWnd<BossFightWnd>.m_Self.ReSetClearRankRewardWnd( recvparam.guilditemID ,false);
                    }
                    break;
                case 1:
                    SendNote( 9045 );
                    break;
                case 2:
                    SendNote( 5323 );
                    break;
                case 4:
                    SendNote( 9046 );
                    break;
                case 3:
                    SendNote( 8925 );
                    break;
            }
	    }
        
        /// <summary>
        /// Builds the player's team from the four slots of cPlayerHeros, indexed directly, so the
        /// array must hold at least four entries. A slot whose lUniqID is 0 is skipped, yet each
        /// hero keeps its slot number as its position. For example, with slots 0 and 2 filled, the
        /// array holds two heroes with positions 0 and 2.
        /// </summary>
        public void M2C_BossCreateBattleF(ProtocolBase protocol)
        {
            M2C_BossCreateBattle recvparam = new M2C_BossCreateBattle();
            recvparam.Unpack( protocol.Data );
            switch (recvparam.cResult)
            {
                case 0:
                    List<CHero> playerHeros = new List<CHero>();
                    if (recvparam.pBattle.cPlayerHeros[0].lUniqID != 0)
                    {
                        // The tech bonus is looked up from the same uPlayerTechDataIDs for every
                        // hero; TeamIndex(false) places the hero on the player's side, and
                        // TeamIndex(true) is used for defenders elsewhere in this file.
                        CHero hero = new CHero(recvparam.pBattle.cPlayerHeros[0], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 0 , BattleCalc.TeamIndex(false));
                        playerHeros.Add(hero);
                    }
                    if (recvparam.pBattle.cPlayerHeros[1].lUniqID != 0)
                    {
                        CHero hero = new CHero(recvparam.pBattle.cPlayerHeros[1], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 1, BattleCalc.TeamIndex(false));
                        playerHeros.Add(hero);
                    }
                    if (recvparam.pBattle.cPlayerHeros[2].lUniqID != 0)
                    {
                        CHero hero = new CHero(recvparam.pBattle.cPlayerHeros[2], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 2, BattleCalc.TeamIndex(false));
                        playerHeros.Add(hero);
                    }
                    if (recvparam.pBattle.cPlayerHeros[3].lUniqID != 0)
                    {
                        CHero hero = new CHero(recvparam.pBattle.cPlayerHeros[3], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 3, BattleCalc.TeamIndex(false));
                        playerHeros.Add(hero);
                    }
                    // The battle is not opened here directly; MainScreen receives the heroes, map,
                    // seed, tech ids and boss data.
                    MainScreen.self.BeforeOpenBossFightBattleWnd(playerHeros.ToArray(),
                                                            recvparam.pBattle.uMapID,
                                                            recvparam.pBattle.nSeed,
                                                            recvparam.pBattle.uPlayerTechDataIDs,recvparam.pBattle.BossData);
                    break;
                case 1:
                    SendNote(5323);
                    break;
                // Result 4 asks an open BossFightWnd to run its AP button action; if the window is
                // closed, nothing happens.
                case 4:
                    if (GeneralWnd<BossFightWnd>.m_Self != null)
                    {
                        GeneralWnd<BossFightWnd>.m_Self.OnGetAPBtn();
                    }
                    break;
                case 2:
                    SendNote(5323);
                    break;
                // Result 3 sends the player back to the map window without a note.
                case 3:
                    MainScreen.self.OpenMapWnd();
                    break;
            }
        }
        
        /// <summary>
        /// Unlike the boss battle, all four attackers and all four defenders are created
        /// unconditionally, with no empty-slot check. Attackers go in order FU, BU, FD, BD at
        /// positions 0 to 3, and defenders in order UF, UB, DF, DB at positions 0 to 3.
        /// </summary>
        public void M2C_PointCollectionCreateBattle(ProtocolBase protocol)
        {
            M2C_PointCollectionCreateBattle recvparam = new M2C_PointCollectionCreateBattle();
            recvparam.Unpack( protocol.Data );
            switch (recvparam.bResult)
            {
                case 0:
                    List<CHero> offHeros = new List<CHero>();
                    CHero heroFU = new CHero(recvparam.cPlayerHeroFU, _WORKSHOPDATA_.GetTechBonus(recvparam.uPlayerTechDataIDs), 0, BattleCalc.TeamIndex(false));
                    offHeros.Add(heroFU);
                    CHero heroBU = new CHero(recvparam.cPlayerHeroBU, _WORKSHOPDATA_.GetTechBonus(recvparam.uPlayerTechDataIDs), 1, BattleCalc.TeamIndex(false));
                    offHeros.Add(heroBU);
                    CHero heroFD = new CHero(recvparam.cPlayerHeroFD, _WORKSHOPDATA_.GetTechBonus(recvparam.uPlayerTechDataIDs), 2, BattleCalc.TeamIndex(false));
                    offHeros.Add(heroFD);
                    CHero heroBD = new CHero(recvparam.cPlayerHeroBD, _WORKSHOPDATA_.GetTechBonus(recvparam.uPlayerTechDataIDs), 3, BattleCalc.TeamIndex(false));
                    offHeros.Add(heroBD);
                    List<CHero> defHeros = new List<CHero>();
                    // Defenders get a null tech bonus; only the player's tech ids are applied, and
                    // only to the attackers.
                    CHero defHeroUF = new CHero(recvparam.cDefHero.cHeroData_UF, null, 0, BattleCalc.TeamIndex(true));
                    defHeros.Add(defHeroUF);
                    CHero defHeroUB = new CHero(recvparam.cDefHero.cHeroData_UB, null, 1, BattleCalc.TeamIndex(true));
                    defHeros.Add(defHeroUB);
                    CHero defHeroDF = new CHero(recvparam.cDefHero.cHeroData_DF, null, 2, BattleCalc.TeamIndex(true));
                    defHeros.Add(defHeroDF);
                    CHero defHeroDB = new CHero(recvparam.cDefHero.cHeroData_DB, null, 3, BattleCalc.TeamIndex(true));
                    defHeros.Add(defHeroDB);
                    MainScreen.self.BeforeOpenPointCollectionBattleWnd(offHeros.ToArray(), defHeros.ToArray(),
                                                            recvparam.uPlayerTechDataIDs,
                                                            recvparam.nSeed);
                    break;
                // Result 1 shows 8902 and returns to the map. Result 3 only acts when
                // PointCollectionWnd is open.
                case 1:
                    SendNote(8902);
                    MainScreen.self.OpenMapWnd();
                    break;
                case 2:
                    SendNote(5323);
                    break;
                case 3:
                    if (GeneralWnd<PointCollectionWnd>.m_Self != null)
                    {
                        GeneralWnd<PointCollectionWnd>.m_Self.OnGetAPBtn();
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Restores the main screen after a failed verification: time scale back to 1, then the
        /// scene object and both menus shown again. The callers then open the main or map window.
        /// </summary>
        void ErrorPointCollectionVerifyBattle()
        {
            // 异常流程不必还原timeScale,强制还原
            if (Time.timeScale != 1)
            {
                Time.timeScale = 1;
            }
            
            MainScreen.self.m_SceenObj.SetActive(true);
            MainScreen.self.m_TopMenu.SetActive(true);
            MainScreen.self.m_BtmMenu.SetActive(true);
        }
        /// <summary>
        /// Result 0 passes bWin and iReward to BattleFinish only when a battle window exists.
        /// Results 1 and 2 show their note, restore the screen, then open the main or map window,
        /// in that order.
        /// </summary>
        public void M2C_PointCollectionVerifyBattle(ProtocolBase protocol)
        {
            M2C_PointCollectionVerifyBattle recvparam = new M2C_PointCollectionVerifyBattle();
            recvparam.Unpack( protocol.Data );
            switch (recvparam.bResult)
            {
                case 0:
                    if (MainScreen.self != null && MainScreen.self.m_BattleWnd != null)
                    {
                        MainScreen.self.m_BattleWnd.BattleFinish(recvparam.bWin,recvparam.iReward);
                    }
                    break;
                case 1:
                    SendNote(5323);
                    ErrorPointCollectionVerifyBattle();
                    MainScreen.self.OpenMainWnd();
                    break;
                case 2:
                    SendNote(8902);
                    ErrorPointCollectionVerifyBattle();
                    MainScreen.self.OpenMapWnd();
                    break;
            }
        }
        
        /// <summary>
        /// Same restoration as for point collection, followed by entering the guild window instead
        /// of the main or map window.
        /// </summary>
        void ErrorGuildVerifyBattle()
        {
            // 异常流程不必还原timeScale,强制还原
            if (Time.timeScale != 1)
            {
                Time.timeScale = 1;
            }
            
            MainScreen.self.m_SceenObj.SetActive(true);
            MainScreen.self.m_TopMenu.SetActive(true);
            MainScreen.self.m_BtmMenu.SetActive(true);
            
            MainScreen.self.EnterGuildWnd();
        }
        /// <summary>
        /// Every PlayerParams update and alert below happens only while a battle window is open.
        /// Items, heroes, map, resources and points are all stored and the UI refreshed before
        /// BattleFinish is called, so the finish runs on the updated data.
        /// </summary>
        public void M2C_VerifyBattle( ProtocolBase protocol )
        {
            M2C_VerifyBattle recvparam = new M2C_VerifyBattle();
            recvparam.Unpack( protocol.Data );

            if( MainScreen.self != null && MainScreen.self.m_BattleWnd != null )
            {
                // Only AddRewardItems and AddHeros are checked for null; the map, resource and
                // points data are passed on as they come.
                if( recvparam.AddRewardItems != null )
                {
                    foreach( DB_ITEM_DATA item in recvparam.AddRewardItems )
                    {
                        GData.PlayerParams.UpdateItem( item );
                    }
                }
                if( recvparam.AddHeros != null )
                {
                    GData.PlayerParams.UpdateHeroData( recvparam.AddHeros );
                }
                GData.PlayerParams.UpdateMap( recvparam.AddDBMapData );
                GData.PlayerParams.SetAccResData( recvparam.AccResData );
                GData.PlayerParams.SetPointsData( recvparam.PointsData );
                ReFreshUIData();

                MainScreen.self.m_BattleWnd.BattleFinish( recvparam );

                // Stored after BattleFinish and only when non-empty, so a reply with no first-kill
                // items leaves any earlier array in place.
                if( recvparam.FirstKillRewardItems.Count() != 0 )
                {
	                GData.PlayerParams.FirstKillRewardItems = recvparam.FirstKillRewardItems.ToArray();
                }

                if( recvparam.iActivityPoint != 0 )
                {
                    // The alert text is string 8934 formatted with iActivityPoint; no alert
                    // appears when the point count is 0.
                    AlertWnd.Create( GData.m_MainPanel.transform, new Vector3( 0, 0, GData.DEPTH_POPUP3 ), string.Format( _STRINGDATA_.GetString( 8934 ), recvparam.iActivityPoint ), null, false );
                }
                // Both parts are built only while this switch flag is on, and each only when its
                // count is above 0. For example, nSprinkerGet 3 and nWeaponGet 0 give just the
                // first text in one alert; if both counts are 0, no alert appears.
                if ( GData.PlayerParams.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SYSTEM_INSTANTCOMMUNITUPDATE) )
                {
                    string sprinklerText = recvparam.nSprinkerGet > 0 ? string.Format(_STRINGDATA_.GetString(9536), recvparam.nSprinkerGet) : "";
                    string weaponText = recvparam.nWeaponGet > 0 ? string.Format(_STRINGDATA_.GetString(9537), recvparam.nWeaponGet): "";
                    if (sprinklerText != "" || weaponText != "")
                    {
                        AlertWnd.Create( GData.m_MainPanel.transform, new Vector3( 0, 0, GData.DEPTH_POPUP3 ), sprinklerText+weaponText, null, false );
                    }
                } 
                // Needs both bLockProduct and bFirstWin. This alert uses a literal depth rather
                // than GData.DEPTH_POPUP3.
                if (recvparam.bLockProduct && recvparam.bFirstWin)
                {
                    AlertWnd.Create( GData.m_MainPanel.transform, new Vector3( 0, 0, -1450 ), _STRINGDATA_.GetString(5045), null, false );
                }
            }

            // Runs whether or not a battle window is open. For map 100101 it ORs 8 into the local
            // flag, so repeating it leaves the flag unchanged, and asks the server to add the same
            // bit.
            if (recvparam.uMapID == 100101)
            {
                C2M_ModifyFlag pm = new C2M_ModifyFlag();
                pm.add = 8;
                GData.PlayerParams.m_SelfData.lFlag |= 8;
                NetworkTask.PostPacket(pm);
            }
        }
        
        /// <summary>
        /// On SUCCESS with a battle window open, the last challenge map, first-win and win flags
        /// are recorded before BattleFinish with reward 0. Only MAP_ERR shows a note; other results
        /// are ignored.
        /// </summary>
        public void M2C_ChallengeVerifyBattleFunc( M2C_ChallengeVerifyBattle recvparam )
        {
            if( ( M2C_ChallengeVerifyBattle.RESULT )recvparam.cResult == M2C_ChallengeVerifyBattle.RESULT.SUCCESS )
            {
                if( MainScreen.self != null && MainScreen.self.m_BattleWnd != null )
                {
                    // The map id comes from the battle window's own challenge data, not from the
                    // reply, so it must be read before the window finishes.
                    GData.PlayerParams.m_LastChallengeMapID = MainScreen.self.m_BattleWnd.m_BattleAction.m_ChallengeMapData.uMapID;
                    GData.PlayerParams.m_LastChallengeFirstWin = recvparam.bFirstWin;
                    GData.PlayerParams.m_LastChallengeWin = recvparam.bWin;
                    MainScreen.self.m_BattleWnd.m_FirstWin = recvparam.bFirstWin;
                    MainScreen.self.m_BattleWnd.BattleFinish( recvparam.bWin, 0 );
                }
            }
            else if( ( M2C_ChallengeVerifyBattle.RESULT )recvparam.cResult == M2C_ChallengeVerifyBattle.RESULT.MAP_ERR )
            {
                SendNote( 5323 );
            }
        }

        /// <summary>
        /// Hero data is applied for every reply, even when no battle window is open; only
        /// BattleFinish depends on the window, and it is always given reward 0.
        /// </summary>
        public void M2C_PvEVerifyBattle( ProtocolBase protocol )
        {
            M2C_PvEVerifyBattle recvparam = new M2C_PvEVerifyBattle();
            recvparam.Unpack( protocol.Data );
            GData.PlayerParams.UpdateHeroData( recvparam.cHeroDatas );

            if( MainScreen.self != null && MainScreen.self.m_BattleWnd != null )
            {
                MainScreen.self.m_BattleWnd.BattleFinish( recvparam.bWin, 0 );
            }
        }

        /// <summary>
        /// Every adventure's finish time has the server time subtracted before the result is
        /// checked, failures included. For example, a finish of 1000 ticks with server time 400 is
        /// stored as 600.
        /// </summary>
        public void M2C_StartAdvantureFunc(ProtocolBase protocol)
        {
            M2C_StartAdvanture recvparam = new M2C_StartAdvanture();
            recvparam.Unpack(protocol.Data);
            
            foreach(DB_ADVANTURE_DATA item in recvparam.AdvantureDBDatas)
            {
                item.lFinishTime -= GData.PlayerParams.GetServerTimeTicks();
            }
            switch (recvparam.GetAndSetResult)
            {
                case M2C_StartAdvanture.RESULT.SUCCESS:
                    GData.PlayerParams.SetAccResData(recvparam.accResData);
                    GData.PlayerParams.SetPointsData(recvparam.pointsData);
                    GData.PlayerParams.LoadItemData(recvparam.ItemDBDatas);
                    GData.PlayerParams.m_ReloadItem = true;
                    ReFreshUIData();
                    // Each entry is stored, and if the adventure window is open it is also written
                    // into AdvantureList at cAdvantureIndex, which must lie within that list.
                    foreach (DB_ADVANTURE_DATA item in recvparam.AdvantureDBDatas)
                    {
                        GData.PlayerParams.UpdateAdvanture(item);
                        if (MainScreen.self.m_AdvantureWnd != null)
                        {
                            MainScreen.self.m_AdvantureWnd.AdvantureList[item.cAdvantureIndex].m_AdvantureDBData = item;
                            MainScreen.self.m_AdvantureWnd.AdvantureList[item.cAdvantureIndex].SetData();
                        }
                    }
                    GData.PlayerParams.UpdateHeroData(recvparam.HeroDBDatas);

                    if (MainScreen.self.m_AdvantureWnd != null)
                    {
                        MainScreen.self.m_AdvantureWnd.UpdateAdvantureNum();
                    }

                    // Queues tutorial group 27 unless its flag is already set;
                    // NewHandWnd.ShowNewHand creates the tutorial window if none is open and
                    // appends the group to its list.
                    if (!GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.NEWHAND_27_FLAG))
                    {
                        NewHandWnd.ShowNewHand(27, null);
                    }
                    break;
                case M2C_StartAdvanture.RESULT.ADVANTURE_FULL:
                    SendNote( 4314 );
                    break;
                case M2C_StartAdvanture.RESULT.ADVANTURE_STAMINANOTENOUGH:
                    SendNote( 4315 );
                    break;
                case M2C_StartAdvanture.RESULT.ADVANTURE_NOTENOUGH_BAGCELL:
                    SendNote( 4316 );
                    break;
                case M2C_StartAdvanture.RESULT.ADVANTURE_ITEM_NOITEM:
                    SendNote( 4312 );
                    break;
                case M2C_StartAdvanture.RESULT.ADVANTURE_HERO_CONTAINS_BLACK_LIST_FILTER:
                    SendNote( 4317 );
                    break;
                case M2C_StartAdvanture.RESULT.ADVANTURE_DICE_NOTENOUGH:
                    // Not enough dice sends the player to charge points instead of showing a note.
                    GoToChargePoint();
                    break;
            }
        }
        
        public void M2C_FinishEventBookFunc(ProtocolBase protocol)
        {
            M2C_FinishEventBook recvparam = new M2C_FinishEventBook();
            recvparam.Unpack(protocol.Data);
            switch (recvparam.GetAndSetResult)
            {
                // The event and items are updated whether or not the event book window is open;
                // the success note and the window update need that window.
                case M2C_FinishEventBook.RESULT.SUCCESS:
                    GData.PlayerParams.UpdateEvent( recvparam.UpdateEventBookData );
                    GData.PlayerParams.LoadItemData( recvparam.UpdateItem );
                    GData.PlayerParams.m_ReloadItem = true;
                    if ( MainScreen.self.m_EventBookWnd != null )
                    {
                        MainScreen.self.m_EventBookWnd.M2CFinishEventBook( recvparam.UpdateEventBookData.uXID );
                        // The item name in note 4809 is found through two table lookups: event
                        // book data by uXID, then item data by that entry's uItem.
                        SendNote( string.Format(_STRINGDATA_.GetString( 4809 ), _GAMEDATA_<uint, _ITEMDATA_>.GetData( _GAMEDATA_<uint, _EVENTBOOKDATA_>.GetData( recvparam.UpdateEventBookData.uXID ).uItem ).pName ) );
                    }
                    break;
                case M2C_FinishEventBook.RESULT.ERROR:
                    SendNote( 4312 );
                    break;
                case M2C_FinishEventBook.RESULT.ITEMTYPE_ERR:
                    SendNote( 4806 );
                    break;
                case M2C_FinishEventBook.RESULT.COMPLETE_VERIFY:
                    SendNote( 4807 );
                    break;
            }
        }

        /// <summary>
        /// Friend data is reloaded for every result. If both the friend window and the ranking
        /// board are open, both blocks run. The ranking block closes the tip, steps the back key
        /// once, and requests the ranking again for the board's current type.
        /// </summary>
        public void M2C_NoAgreeFriendFunc(ProtocolBase protocol)
        {
            M2C_NoAgreeFriend recvparam = new M2C_NoAgreeFriend();
            recvparam.Unpack(protocol.Data);
            GData.PlayerParams.LoadFriendData( recvparam.FriendData );

            if( MainScreen.self.m_FriendWnd != null )
            {
                GeneralWnd<FriendDataTip>.DestroyWnd();
                MainScreen.self.m_FriendWnd.UpdateFriendList();
            }

            if ( GeneralWnd< RankingBoardWnd >.m_Self != null )
            {
                GeneralWnd< FriendDataTip >.DestroyWnd();
                BackKeys.self.PlayBack( null );
                C2M_GetRanking pm = new C2M_GetRanking();
                pm.eType = ( byte )GeneralWnd< RankingBoardWnd >.m_Self.nowType;
                NetworkTask.PostPacket( pm );
            }

            switch (recvparam.GetAndSetResult)
            {
                case M2C_NoAgreeFriend.RESULT.SUCCESS:
                case M2C_NoAgreeFriend.RESULT.NO_UNACCEPT:
                    // The menu-setting badge gets -2 when ShowHintForMenuInfoBtn is true and 0
                    // otherwise. The unaccepted-request badge gets the current count.
                    CountObj.ShowCountObj(CountObj.CountType.FRIEND_MENU_SETTING, GData.PlayerParams.ShowHintForMenuInfoBtn() ? -2 : 0);
                    CountObj.ShowCountObj(CountObj.CountType.FRIEND_UNACCEPT, GData.PlayerParams.GetUnacceptFriendCount());
                    break;
                case M2C_NoAgreeFriend.RESULT.NO_EXIST_YOU:
                    SendNote( 5215 );
                    break;
                case M2C_NoAgreeFriend.RESULT.NO_EXIST_FRIEND:
                    SendNote( 5216 );
                    break;
            }
        }
        
        /// <summary>
        /// Same reload and refresh as the reject handler. On SUCCESS and NO_INVITOR the unaccepted
        /// count is updated only while the friend window is open, whereas the reject handler
        /// updates it every time. Both of these results show note 5270.
        /// </summary>
        public void M2C_AgreeFriendFunc( ProtocolBase protocol )
        {
            M2C_AgreeFriend recvparam = new M2C_AgreeFriend();
            recvparam.Unpack( protocol.Data );
            GData.PlayerParams.LoadFriendData( recvparam.FriendData );

            if( MainScreen.self.m_FriendWnd != null )
            {
                GeneralWnd<FriendDataTip>.DestroyWnd();
                MainScreen.self.m_FriendWnd.UpdateFriendList();
            }

            if ( GeneralWnd< RankingBoardWnd >.m_Self != null )
            {
                GeneralWnd< FriendDataTip >.DestroyWnd();
                BackKeys.self.PlayBack( null );
                C2M_GetRanking pm = new C2M_GetRanking();
                pm.eType = ( byte )GeneralWnd< RankingBoardWnd >.m_Self.nowType;
                NetworkTask.PostPacket( pm );
            }

            switch (recvparam.GetAndSetResult)
            {
                case M2C_AgreeFriend.RESULT.SUCCESS:
                case M2C_AgreeFriend.RESULT.NO_INVITOR:
                    CountObj.ShowCountObj(CountObj.CountType.FRIEND_MENU_SETTING, GData.PlayerParams.ShowHintForMenuInfoBtn() ? -2 : 0);
                    if ( MainScreen.self.m_FriendWnd != null )
                    {
                        CountObj.ShowCountObj( CountObj.CountType.FRIEND_UNACCEPT, GData.PlayerParams.GetUnacceptFriendCount() );
                    }

                    SendNote( 5270 );
                    break;
                case M2C_AgreeFriend.RESULT.FRIEND_FULL:
                    SendNote( 5217 );
                    break;
                case M2C_AgreeFriend.RESULT.NO_EXIST_YOU:
                    SendNote( 5215 );
                    break;
                case M2C_AgreeFriend.RESULT.FRIEND_FRIENDLIST_FULL:
                    SendNote( 5218 );
                    break;
                case M2C_AgreeFriend.RESULT.FRIEND_BLACKLIST_CONTAINS:
                    SendNote( 5219 );
                    break;
                case M2C_AgreeFriend.RESULT.NO_EXIST_FRIEND:
                    SendNote( 5216 );
                    break;
            }
        }
        
        /// <summary>
        /// Friend data is reloaded for every result, but the windows are refreshed only on SUCCESS
        /// and NO_INVITED.
        /// </summary>
        public void M2C_CancelInviteFriendFunc( ProtocolBase protocol )
        {
            M2C_CancelInviteFriend recvparam = new M2C_CancelInviteFriend();
            recvparam.Unpack( protocol.Data );
            GData.PlayerParams.LoadFriendData( recvparam.FriendData );

            switch (recvparam.GetAndSetResult)
            {
                case M2C_CancelInviteFriend.RESULT.SUCCESS:
                case M2C_CancelInviteFriend.RESULT.NO_INVITED:
                    if ( MainScreen.self.m_FriendWnd != null )
                    {
                        GeneralWnd< FriendDataTip >.DestroyWnd();
                        MainScreen.self.m_FriendWnd.UpdateFriendList();
                    }

                    if ( GeneralWnd< RankingBoardWnd >.m_Self != null )
                    {
                        GeneralWnd< FriendDataTip >.DestroyWnd();
                        BackKeys.self.PlayBack( null );
                        C2M_GetRanking pm = new C2M_GetRanking();
                        pm.eType = ( byte )GeneralWnd< RankingBoardWnd >.m_Self.nowType;
                        NetworkTask.PostPacket( pm );
                    }
                    break;
                case M2C_CancelInviteFriend.RESULT.NO_EXIST_FRIEND:
                    SendNote( 5216 );
                    break;
                case M2C_CancelInviteFriend.RESULT.NO_EXIST_YOU:
                    SendNote( 5220 );
                    break;
                case M2C_CancelInviteFriend.RESULT.NO_INVITING:
                    SendNote( 5221 );
                    break;
            }
        }

        /// <summary>
        /// On SUCCESS or NO_FRIEND the friend window takes precedence: with both windows open, only
        /// it is refreshed. Note 5222 appears only when one of the two windows is open.
        /// NO_EXIST_FRIEND shows that same 5222.
        /// </summary>
        public void M2C_DeleteFriendFunc( ProtocolBase protocol )
        {
            M2C_DeleteFriend recvparam = new M2C_DeleteFriend();
            recvparam.Unpack( protocol.Data );
            GData.PlayerParams.LoadFriendData( recvparam.FriendData );
            
            switch (recvparam.GetAndSetResult)
            {
                case M2C_DeleteFriend.RESULT.SUCCESS:
                case M2C_DeleteFriend.RESULT.NO_FRIEND:
                    if ( MainScreen.self.m_FriendWnd != null )
                    {
                        GeneralWnd< FriendDataTip >.DestroyWnd();
                        MainScreen.self.m_FriendWnd.UpdateFriendList();
                        SendNote( 5222 );
                    }
                    else if ( GeneralWnd< RankingBoardWnd >.m_Self != null )
                    {
                        GeneralWnd< FriendDataTip >.DestroyWnd();
                        BackKeys.self.PlayBack( null );
                        SendNote( 5222 );
                        C2M_GetRanking pm = new C2M_GetRanking();
                        pm.eType = ( byte )GeneralWnd< RankingBoardWnd >.m_Self.nowType;
                        NetworkTask.PostPacket( pm );
                    }
                    break;
                case M2C_DeleteFriend.RESULT.NO_EXIST_YOU:
                    SendNote( 5216 );
                    break;
                case M2C_DeleteFriend.RESULT.NO_EXIST_FRIEND:
                    SendNote( 5222 );
                    break;
                case M2C_DeleteFriend.RESULT.NOT_IN_FRIENDLIST:
                    SendNote( 5223 );
                    break;
            }
        }
	    
        /// <summary>
        /// There is no result code to check: the resources are stored, the UI refreshed, and note
        /// 5224 formatted with nTotalGet.
        /// </summary>
        public void M2C_GetLinkBox( ProtocolBase protocol )
        {
            M2C_GetLinkBox recvparam = new M2C_GetLinkBox();
            recvparam.Unpack( protocol.Data );

            GData.PlayerParams.SetAccResData( recvparam.aAccResData );
            ReFreshUIData();
            SendNote( string.Format( _STRINGDATA_.GetString( 5224 ), recvparam.nTotalGet.ToString() ) );
        }
    }
}
