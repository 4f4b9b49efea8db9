/*
 * Handles server replies for the guild, boss-fight and hero-interaction features as methods of the
 * partial MainTask class. Each handler creates its message type, fills it with Unpack from
 * protocol.Data and branches on a numeric result code. A success code writes the returned data
 * into PlayerParams and then refreshes whichever GeneralWnd<T> window has a non-null static
 * m_Self; other codes show a SendNote message by string id. The two battle-creation handlers turn
 * up to four hero slots into CHero objects and pass them to MainScreen. Some boss failures also
 * post a C2M_GetBossFightData request to fetch fresh boss data.
 */
using UnityEngine;
using System.Collections.Generic;
using TELRELIN.NetworkTasks;
using TELRELIN.Network;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using FY.Battle;
using UnityEngine.EventSystems;
using static GData;

namespace Oblefen.Tasks
{
    public partial class MainTask : FY.Tasks.Base.Task
    {
        #region 公会系统
        /// <summary>
        /// Handles the reply to a member-type change. Codes 0 and 1 show different notes but both
        /// rebuild the member list from recvparam.memberObjs. Codes 2 to 5 only show a note. Any
        /// other code does nothing, because there is no final else.
        /// </summary>
        public void M2C_ChangeMemberType(ProtocolBase protocol)
        {
            M2C_ChangeMemberType recvparam = new M2C_ChangeMemberType();
            recvparam.Unpack(protocol.Data);
            
            // The branches are not in numeric order. Only 0 and 1 carry a usable member list here.
            if (recvparam.aResult == 0)
            {
                SendNote(5458);
                // The member window is reinitialised only if it is open. If it is closed, the new
                // list is dropped; this handler keeps no copy of it.
                if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                    GeneralWnd<GuildMemberWnd>.m_Self.Init(recvparam.memberObjs, GuildMemberWnd.WNDTYPE.MEMBER);
            }
            else if (recvparam.aResult == 1)
            {
                SendNote(7003);
                if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                    GeneralWnd<GuildMemberWnd>.m_Self.Init(recvparam.memberObjs, GuildMemberWnd.WNDTYPE.MEMBER);
            }
            else if (recvparam.aResult == 5)
            {
                SendNote(5459);
            }
            else if (recvparam.aResult == 4)
            {
                SendNote(5460);
            }
            else if (recvparam.aResult == 3)
            {
                // Codes 3 and 2 both map to note 5462.
                SendNote(5462);
            }
            else if (recvparam.aResult == 2)
            {
                SendNote(5462);
            }
        }

        /// <summary>
        /// Handles the reply to leaving or being removed from a guild. Codes 0 and 1 run the same
        /// reset and differ only in the note they show. Codes 2 to 5 show a note and leave all
        /// state unchanged. Any other code is ignored.
        /// </summary>
        public void M2C_DropGuild(ProtocolBase protocol)
        {
            M2C_DropGuild recvparam = new M2C_DropGuild();
            recvparam.Unpack(protocol.Data);
            if (recvparam.aResult == 0)
            {
                SendNote(5456);
                // The pending-application count and the unread guild-message count are zeroed
                // before the guild info is replaced, so nothing from the old guild is left on the
                // main screen.
                MainScreen.self.m_GuildApplyNum = 0;
                MainScreen.self.m_NoReadGuildMsgCount = 0;
                PlayerParams.CheckItemFullTip();
                // The server sends the player's guild info after the change. The screen switches
                // to the main window only after this update, so the main window is built from the
                // new info.
                PlayerParams.UpdateGuildInfo(recvparam.myGuildInfo);
                MainScreen.self.OpenMainWnd();
            }
            else if (recvparam.aResult == 1)
            {
                SendNote(5457);
                MainScreen.self.m_GuildApplyNum = 0;
                MainScreen.self.m_NoReadGuildMsgCount = 0;
                PlayerParams.CheckItemFullTip();
                PlayerParams.UpdateGuildInfo(recvparam.myGuildInfo);
                MainScreen.self.OpenMainWnd();
            }
            else if (recvparam.aResult == 2)
            {
                SendNote(5465);
            }
            else if (recvparam.aResult == 3)
            {
                SendNote(5466);
            }
            else if (recvparam.aResult == 4)
            {
                SendNote(5467);
            }
            else if (recvparam.aResult == 5)
            {
                SendNote(5468);
            }
        }

        /// <summary>
        /// Handles the reply to a usurp-the-throne request. On success the guild info and the
        /// player's own member record are refreshed, and so is the member window if it is open.
        /// Codes 1 to 4 each show a specific note. Any other code falls to note 5465.
        /// </summary>
        public void M2C_DoUsurpTheThrone(ProtocolBase protocol)
        {
            M2C_DoUsurpTheThrone recvparam = new M2C_DoUsurpTheThrone();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.result)
            {
                case 0:
                    SendNote(7038);

                    PlayerParams.UpdateGuildInfo(recvparam.newGuildInfo);
                    // Linear scan for the entry whose lAid equals the player's login_id. Only that
                    // entry updates the player's own guild record. If no entry matches, the own
                    // record keeps its old value. If several match, each one is applied in turn
                    // and the last one wins.
                    for(int i = 0; i < recvparam.cMemberObjs.Count; i++)
                    {
                        if (recvparam.cMemberObjs[i].lAid == PlayerParams.m_SelfData.login_id)
                        {
                            PlayerParams.UpdateGuildMyInfo(recvparam.cMemberObjs[i]);
                        }
                    }

                    // Receives the same list that was scanned above, so the window and the
                    // player's own record stay consistent.
                    if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                        GeneralWnd<GuildMemberWnd>.m_Self.Init(recvparam.cMemberObjs, GuildMemberWnd.WNDTYPE.MEMBER);
                    break;

                case 1:
                    SendNote(5467);
                    break;

                case 2:
                    SendNote(7031);
                    break;

                case 3:
                    SendNote(5468);
                    break;

                case 4:
                    // The note gets 7 as a format argument in an object array.
                    SendNote(7035, new object[] { 7 });
                    break;

                default:
                    SendNote(5465);
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to naming a reserve leader. On success only the member window is
        /// reinitialised; unlike the usurp and reset handlers, neither PlayerParams guild info nor
        /// the player's own member record is touched. Codes 1 to 5 map to notes; anything else
        /// shows 5465.
        /// </summary>
        public void M2C_SetReserveLeader(ProtocolBase protocol)
        {
            M2C_SetReserveLeader recvparam = new M2C_SetReserveLeader();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.result)
            {
                case 0:
                    SendNote(7036);

                    if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                        GeneralWnd<GuildMemberWnd>.m_Self.Init(recvparam.cMemberObjs, GuildMemberWnd.WNDTYPE.MEMBER);
                    break;

                case 1:
                    SendNote(5467);
                    break;

                case 2:
                    SendNote(7031);
                    break;

                case 3:
                    SendNote(5468);
                    break;

                case 4:
                    SendNote(7032);
                    break;

                case 5:
                    SendNote(7033);
                    break;

                default:
                    SendNote(5465);
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to recalling the reserve leader. It follows the same pattern as
        /// M2C_SetReserveLeader: success refreshes only the open member window. Code 4 has its own
        /// note, 7043, and there is no code 5 case.
        /// </summary>
        public void M2C_RecallReserveLeader(ProtocolBase protocol)
        {
            M2C_RecallReserveLeader recvparam = new M2C_RecallReserveLeader();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.result)
            {
                case 0:
                    SendNote(7042);

                    if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                        GeneralWnd<GuildMemberWnd>.m_Self.Init(recvparam.cMemberObjs, GuildMemberWnd.WNDTYPE.MEMBER);
                    break;

                case 1:
                    SendNote(5467);
                    break;

                case 2:
                    SendNote(7031);
                    break;

                case 3:
                    SendNote(5468);
                    break;

                case 4:
                    SendNote(7043);
                    break;

                default:
                    SendNote(5465);
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to resetting the guild leader. Success runs the same steps as the
        /// usurp handler: update guild info, find the player's own record by login_id, then refresh
        /// the member window. Code 5 passes 15 as a format argument to note 7034.
        /// </summary>
        public void M2C_ResetLeader(ProtocolBase protocol)
        {
            M2C_ResetLeader recvparam = new M2C_ResetLeader();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.result)
            {
                case 0:
                    SendNote(7037);

                    PlayerParams.UpdateGuildInfo(recvparam.newGuildInfo);
                    for (int i = 0; i < recvparam.cMemberObjs.Count; i++)
                    {
                        if (recvparam.cMemberObjs[i].lAid == PlayerParams.m_SelfData.login_id)
                        {
                            PlayerParams.UpdateGuildMyInfo(recvparam.cMemberObjs[i]);
                        }
                    }

                    if (GeneralWnd<GuildMemberWnd>.m_Self != null)
                        GeneralWnd<GuildMemberWnd>.m_Self.Init(recvparam.cMemberObjs, GuildMemberWnd.WNDTYPE.MEMBER);
                    break;

                case 1:
                    SendNote(5467);
                    break;

                case 2:
                    SendNote(7031);
                    break;

                case 3:
                    SendNote(5468);
                    break;

                case 4:
                    SendNote(7039);
                    break;

                case 5:
                    SendNote(7034, new object[] { 15 });
                    break;

                default:
                    SendNote(5465);
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to starting a guild battle. On code 0 it collects the occupied hero
        /// slots and passes them, along with the battle parameters from pBattle, to
        /// MainScreen.BeforeOpenGuildBattleWnd. Codes 1 to 6 show notes; any other code shows 5216.
        /// </summary>
        public void M2C_GuildCreateBattle(ProtocolBase protocol)
        {
            M2C_GuildCreateBattle recvparam = new M2C_GuildCreateBattle();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.iResult)
            {
                case 0://成功
                    // The four fixed slots are read by index 0 to 3, so pBattle.cPlayerHeros must
                    // have at least four entries. An lUniqID of 0 marks an empty slot, which is
                    // skipped.
                    List<CHero> heros = new List<CHero>();

                    if (recvparam.pBattle.cPlayerHeros[0].lUniqID != 0)
                    {
                        // The slot index is passed as the hero's position, not as its position in
                        // the list. Example: with slots 0 and 2 filled, heros ends up with two
                        // entries whose position arguments are 0 and 2. Every hero gets a tech
                        // bonus computed from the same uPlayerTechDataIDs.
                        CHero h1 = new CHero(recvparam.pBattle.cPlayerHeros[0], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 0, BattleCalc.TeamIndex(false));
                        heros.Add(h1);
                    }
                    if (recvparam.pBattle.cPlayerHeros[1].lUniqID != 0)
                    {
                        CHero h2 = new CHero(recvparam.pBattle.cPlayerHeros[1], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 1, BattleCalc.TeamIndex(false));
                        heros.Add(h2);
                    }
                    if (recvparam.pBattle.cPlayerHeros[2].lUniqID != 0)
                    {
                        CHero h3 = new CHero(recvparam.pBattle.cPlayerHeros[2], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 2, BattleCalc.TeamIndex(false));
                        heros.Add(h3);
                    }
                    if (recvparam.pBattle.cPlayerHeros[3].lUniqID != 0)
                    {
                        CHero h4 =new CHero(recvparam.pBattle.cPlayerHeros[3], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 3, BattleCalc.TeamIndex(false));
                        heros.Add(h4);
                    }

                    // The seed, tech IDs and wave item data are passed on unchanged so the battle
                    // window receives exactly what the server sent.
                    MainScreen.self.BeforeOpenGuildBattleWnd(heros.ToArray(), recvparam.pBattle.uMapID, recvparam.pBattle.fDropRateBonus, 
                                                            recvparam.pBattle.nSeed, recvparam.pBattle.uPlayerTechDataIDs,
                                                            recvparam.pBattle.cGetWaveDataItems);
                    break;

                case 1:
                    SendNote(5465);
                    break;

                case 2:
                    SendNote(5467);
                    break;

                case 3:
                    SendNote(7031);
                    break;

                case 4:
                    SendNote(5468);
                    break;

                case 5:
                    SendNote(2426);
                    break;

                case 6:
                    SendNote(2427);
                    break;

                default:
                    SendNote(5216);
                    break;
            }
        }

        #endregion

        #region BOSS战

        /// <summary>
        /// Handles the reply to buying boss action points. Success replaces the stored boss-fight
        /// data, reloads items and points, and refreshes the shared UI. Codes 1 to 4 map to notes.
        /// Any other code does nothing.
        /// </summary>
        public void M2C_BuyBossAPFunc(ProtocolBase protocol)
        {
            M2C_BuyBossAP recvparam = new M2C_BuyBossAP();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.bResult)
            {
                case 0://成功
                    // The reference held in PlayerParams is replaced with the received object; it
                    // is not merged with the old data.
                    PlayerParams.m_DBBossFightData = recvparam.cBossData;
                    //物品
                    PlayerParams.LoadItemData(recvparam.aAllItems);
                    // Raised after LoadItemData so that code polling PlayerParams can see the item
                    // data has changed.
                    PlayerParams.m_ReloadItem = true;
                    PlayerParams.SetPointsData(recvparam.cPointsData);

                    //刷新通用界面
                    ReFreshUIData();

                    SendNote(9014);

                    break;

                case 1:
                    SendNote(5323);
                    break;

                case 2:
                    SendNote(8902);
                    break;

                case 3:
                    SendNote(9023);
                    break;

                case 4:
                    SendNote(1216);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to a boss challenge-data request. On code 0 it acts only while the
        /// boss window is open. Codes 3 and 5 ask the server for fresh boss data and then show a
        /// note. Other codes are ignored.
        /// </summary>
        public void M2C_GetChallengeBossDataFunc(ProtocolBase protocol)
        {
            M2C_GetChallengeBossData recvparam = new M2C_GetChallengeBossData();
            recvparam.Unpack(protocol.Data);
            if (recvparam.cResult == 0)
            {
                // If the boss window has been closed, the reply is dropped and no back-key entry
                // is added.
                if (GeneralWnd<BossFightWnd>.m_Self != null)
                {
                    GeneralWnd<BossFightWnd>.m_Self.SetMainHeroPic(recvparam.BossData);
                    // Adds a back-key entry for the challenge view on top of the boss window, so a
                    // back press returns from the challenge view. This happens only when the
                    // picture was actually set.
                    MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.BOSSFIGHTWND, 
                                                        BackKeys.BackBtnType.BOSSFIGHT_CHALLANGE);
                }
            }
            else if (recvparam.cResult == 3)
            {
                // The request is posted before the note. The refreshed boss data then arrives
                // through the network handler registered for that reply, not through this method.
                C2M_GetBossFightData req = new C2M_GetBossFightData();
                NetworkTask.PostPacket(req);

                SendNote(9345);
            }
            else if (recvparam.cResult == 5)
            {
                C2M_GetBossFightData req = new C2M_GetBossFightData();
                NetworkTask.PostPacket(req);

                SendNote(9337);
            }
        }

        /// <summary>
        /// Handles the reply to starting a boss battle. Code 0 builds the hero list the same way as
        /// the guild battle and opens the boss battle screen. Code 4 calls the boss window's
        /// action-point handler. Codes 5 and 6 refetch boss data. Codes 1 to 3 show notes, and any
        /// other code is ignored.
        /// </summary>
        public void M2C_BossCreateBattleFunc(ProtocolBase protocol)
        {
            M2C_BossCreateBattle recvparam = new M2C_BossCreateBattle();
            recvparam.Unpack(protocol.Data);

            // The result codes here do not match those of M2C_GetChallengeBossData: note 9345
            // follows code 6 here but code 3 there, and 9337 follows code 5 in both.
            if (recvparam.cResult == 1)
            {
                SendNote(9336);
            }
            else if (recvparam.cResult == 2)
            {
                SendNote(5323);
            }
            else if (recvparam.cResult == 3)
            {
                SendNote(9043);
            }
            else if (recvparam.cResult == 0)
            {//成功  
                // Same slot rule as the guild battle: slots 0 to 3 are read by index, and any slot
                // with an lUniqID of 0 is skipped.
                List<CHero> heros = new List<CHero>();

                // No drop-rate bonus or wave items are passed here; this call takes the boss data
                // from pBattle.BossData instead.
                if (recvparam.pBattle.cPlayerHeros[0].lUniqID != 0)
                {
                    CHero h1 = new CHero(recvparam.pBattle.cPlayerHeros[0], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 0, BattleCalc.TeamIndex(false));
                    heros.Add(h1);
                }
                if (recvparam.pBattle.cPlayerHeros[1].lUniqID != 0)
                {
                    CHero h2 = new CHero(recvparam.pBattle.cPlayerHeros[1], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 1, BattleCalc.TeamIndex(false));
                    heros.Add(h2);
                }
                if (recvparam.pBattle.cPlayerHeros[2].lUniqID != 0)
                {
                    CHero h3 = new CHero(recvparam.pBattle.cPlayerHeros[2], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 2, BattleCalc.TeamIndex(false));
                    heros.Add(h3);
                }
                if (recvparam.pBattle.cPlayerHeros[3].lUniqID != 0)
                {
                    CHero h4 = new CHero(recvparam.pBattle.cPlayerHeros[3], _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs), 3, BattleCalc.TeamIndex(false));
                    heros.Add(h4);
                }

                //打开战斗界面
                MainScreen.self.BeforeOpenBossFightBattleWnd(heros.ToArray(), recvparam.pBattle.uMapID,
                                                            recvparam.pBattle.nSeed, recvparam.pBattle.uPlayerTechDataIDs, recvparam.pBattle.BossData);
            }
            else if (recvparam.cResult == 4)
            {
                // Calls the window's OnGetAPBtn handler directly with a null argument. If the
                // window is closed, nothing happens.
                if (GeneralWnd<BossFightWnd>.m_Self != null)
                    GeneralWnd<BossFightWnd>.m_Self.OnGetAPBtn(null);
            }
            else if (recvparam.cResult == 6)
            {
                C2M_GetBossFightData req = new C2M_GetBossFightData();
                NetworkTask.PostPacket(req);

                SendNote(9345);
            }
            else if (recvparam.cResult == 5)
            {
                C2M_GetBossFightData req = new C2M_GetBossFightData();
                NetworkTask.PostPacket(req);

                SendNote(9337);
            }

        }
        #endregion

        #region 公主系统和产出系统
        /// <summary>
        /// Handles the reply to an interaction with a hero. Codes 0 to 2 share one path: store the
        /// new feeling, reload self data and refresh the matching window. Code 4 opens a buy prompt
        /// on the matching window. Codes 3 and 5 show notes, and any other code does nothing.
        /// bAction 7 selects InteractiveWnd; every other value selects PrincessWnd.
        /// </summary>
        public void M2C_PrincessMaker(ProtocolBase protocol)
        {
            M2C_PrincessMaker recvparam = new M2C_PrincessMaker();
            recvparam.Unpack(protocol.Data);
            switch (recvparam.result)
            {
                case 0:
                case 1:
                case 2:
                    // Snapshot of the hero's five feeling values, taken before UpdateHeroFeeling
                    // below so that setLikeAblilty gets the old values while recvparam carries the new
                    // ones. If the hero has no entry yet, or the map is null, all five stay 0.
                    int[] oldFeelingValues = new int[5];
                    DB_HERO_FEELING feeling;
                    if (PlayerParams.m_HeroFeelings != null && PlayerParams.m_HeroFeelings.TryGetValue(recvparam.cHerofeeling.uPic_XID, out feeling) && feeling != null)
                    {
                        oldFeelingValues[0] = feeling.iNumericalA;
                        oldFeelingValues[1] = feeling.iNumericalB;
                        oldFeelingValues[2] = feeling.iNumericalC;
                        oldFeelingValues[3] = feeling.iNumericalD;
                        oldFeelingValues[4] = feeling.iNumericalE;
                    }
                    PlayerParams.UpdateHeroFeeling(recvparam.cHerofeeling);
                    // The interaction counter shown by CountObj below is read only after this
                    // reload.
                    PlayerParams.LoadSelfData(recvparam.mySelfData);
                    // On the bAction 7 path the old feeling snapshot is not used; the dialog
                    // receives only the full recvparam.
                    if (recvparam.bAction == 7)
                    {
                        if (GeneralWnd<InteractiveWnd>.m_Self != null)
                        {
                            GeneralWnd<InteractiveWnd>.m_Self.SetInteractiveHero(null);
                            GeneralWnd<InteractiveWnd>.m_Self.OpenDialogBoxForMoMoHead(recvparam);
                        }
                    }
                    else
                    {
                        if (GeneralWnd<PrincessWnd>.m_Self != null)
                            GeneralWnd<PrincessWnd>.m_Self.setLikeAblilty(recvparam, oldFeelingValues);
                    }
                    // Passes -2 when GetInteractive() is positive and 0 otherwise. For example, a
                    // count of 3 gives -2 and a count of 0 gives 0.
                    CountObj.ShowCountObj(CountObj.CountType.INTERACT, PlayerParams.GetInteractive() > 0 ? -2 : 0);
                    PlayerParams.CheckHeroFullTip();
                    break;

                case 3:
                    SendNote(3812);
                    break;

                // Neither feeling nor self data is updated here; this code only routes to the buy
                // prompt of the window chosen by bAction.
                case 4:
                    if (recvparam.bAction == 7)
                    {
                        if (GeneralWnd<InteractiveWnd>.m_Self != null)
                            GeneralWnd<InteractiveWnd>.m_Self.SetBuyInteractive();
                    }
                    else
                    {
                        if (GeneralWnd<PrincessWnd>.m_Self != null)
                            GeneralWnd<PrincessWnd>.m_Self.SetBuyInteractive();
                    } 

                    CountObj.ShowCountObj(CountObj.CountType.INTERACT, PlayerParams.GetInteractive() > 0 ? -2 : 0);
                    PlayerParams.CheckHeroFullTip();
                    break;

                case 5:
                    SendNote(5216);
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Handles the reply to renaming a hero. On success the single hero record is stored and
        /// shown in the collection window if that window is open. Codes 1 to 3 show notes; any
        /// other code does nothing.
        /// </summary>
        public void M2C_ChangeSpecialName(ProtocolBase protocol)
        {
            M2C_ChangeSpecialName recvparam = new M2C_ChangeSpecialName();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.result)
            {
                case 0:
                    SendNote(3902);
                    // UpdateHeroData takes an array, so the single record is wrapped in a
                    // one-element array.
                    PlayerParams.UpdateHeroData(new DB_HERO_DATA[] { recvparam.heroData });

                    if (GeneralWnd<MadelCollectionWnd>.m_Self != null)
                        GeneralWnd<MadelCollectionWnd>.m_Self.SetHero(recvparam.heroData);
                    break;

                case 1:
                    SendNote(3812);
                    break;

                case 2:
                    SendNote(3903);
                    break;

                case 3:
                    SendNote(5216);
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Handles the reply to clearing a favourability quest. Success updates the hero feeling,
        /// items and account resources, refreshes the shared UI, and clears the quest in the open
        /// quest window. Every failure code maps to a note except code 3. Codes 1 and default share
        /// note 5216.
        /// </summary>
        public void M2C_ClearFavorabilityQuest(ProtocolBase protocol)
        {
            M2C_ClearFavorabilityQuest recvparam = new M2C_ClearFavorabilityQuest();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.result)
            {
                case 0:
                    // All stores are updated before ReFreshUIData, so the refresh sees the new
                    // feeling, item and resource data together.
                    PlayerParams.UpdateHeroFeeling(recvparam.cHerofeeling);
                    //物品
                    PlayerParams.LoadItemData(recvparam.cItemData);
                    PlayerParams.m_ReloadItem = true;
                    PlayerParams.SetAccResData(recvparam.cAccResData);
                    //刷新通用界面
                    ReFreshUIData();

                    if (GeneralWnd<PrincessQuestWnd>.m_Self != null)
                        GeneralWnd<PrincessQuestWnd>.m_Self.ClearQuest();
                    break;

                case 1:
                    SendNote(5216);
                    break;

                case 2:
                    SendNote(3812);
                    break;

                case 3:
                    // This code is handed to the quest window instead of a note. If the window is
                    // closed, the player sees nothing.
                    if (GeneralWnd<PrincessQuestWnd>.m_Self != null)
                        GeneralWnd<PrincessQuestWnd>.m_Self.ErrorForNoFP();
                    break;

                case 4:
                    SendNote(3830);
                    break;

                case 5:
                    SendNote(3831);
                    break;

                case 6:
                    SendNote(3832);
                    break;

                case 7:
                    SendNote(3833);
                    break;

                case 8:
                    SendNote(3834);
                    break;

                case 9:
                    SendNote(3835);
                    break;

                case 10:
                    SendNote(3828);
                    break;

                default:
                    SendNote(5216);
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to giving a present to a hero. On code 0 it reloads items and the hero
        /// feeling, then opens the gift dialog if the interaction window is open. Codes 1 to 3 show
        /// notes. There is no default case, so any other code only does the back step.
        /// </summary>
        public void M2C_GivePresentToHero(ProtocolBase protocol)
        {
            M2C_GivePresentToHero recvparam = new M2C_GivePresentToHero();
            recvparam.Unpack(protocol.Data);

            // Runs before the switch, so the back step happens for every result code, including
            // unknown ones.
            BackKeys.self.PlayBack();

            switch (recvparam.result)
            {
                case 0:
                    //物品
                    PlayerParams.LoadItemData(recvparam.cItemData);
                    PlayerParams.m_ReloadItem = true;
                    PlayerParams.UpdateHeroFeeling(recvparam.cHerofeeling);
                    // The feeling is updated before the dialog opens, so the dialog reads the new
                    // value. SetInteractiveHero(null) runs first, as in the bAction 7 path of
                    // M2C_PrincessMaker.
                    if (GeneralWnd<InteractiveWnd>.m_Self != null)
                    {
                        GeneralWnd<InteractiveWnd>.m_Self.SetInteractiveHero(null);

                        GeneralWnd<InteractiveWnd>.m_Self.OpenDialogBoxForGift();
                    }
                    break;

                case 1:
                    SendNote(5216);
                    break;

                case 2:
                    SendNote(3812);
                    break;

                case 3:
                    SendNote(3828);
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to buying more interaction times. On success it reloads items and self
        /// data, then writes the new count into whichever of the two windows are open. Codes 1 to 3
        /// show notes; other codes are ignored.
        /// </summary>
        public void M2C_BuyInteractiveTimes(ProtocolBase protocol)
        {
            M2C_BuyInteractiveTimes recvparam = new M2C_BuyInteractiveTimes();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.result)
            {
                case 0:
                    PlayerParams.LoadItemData(recvparam.newItemDatas);
                    PlayerParams.m_ReloadItem = true;
                    PlayerParams.LoadSelfData(recvparam.mySelfData);                    
                    SendNote(3837);
                    // Both windows build the same text: string 8208 followed by the current
                    // GetInteractive() value. They are checked separately, so either, both or
                    // neither may be updated.
                    if (GeneralWnd<PrincessWnd>.m_Self != null)
                        GeneralWnd<PrincessWnd>.m_Self.m_ProduceTime.text = _STRINGDATA_.GetString(8208) + PlayerParams.GetInteractive();

                    if (GeneralWnd<InteractiveWnd>.m_Self != null)
                        GeneralWnd<InteractiveWnd>.m_Self.m_ProduceTime.text = _STRINGDATA_.GetString(8208) + PlayerParams.GetInteractive();

                    // Same -2 / 0 choice as in M2C_PrincessMaker, based on the count just
                    // reloaded.
                    CountObj.ShowCountObj(CountObj.CountType.INTERACT, PlayerParams.GetInteractive() > 0 ? -2 : 0);
                    PlayerParams.CheckHeroFullTip();
                    break;

                case 1:
                    SendNote(5216);
                    break;

                case 2:
                    SendNote(3838);
                    break;

                case 3:
                    SendNote(3828);
                    break;
            }
        }

        #endregion

        #region GuildMissionWnd_Ver2

        /// <summary>
        /// Handles the reply to editing the guild recruit board. Success stores the returned guild
        /// info and re-runs Init on the guild window if it is open. The case labels are out of
        /// numeric order; codes 3 and 5 share note 7039, and unknown codes show 5465.
        /// </summary>
        public void M2C_SetRecruitBoard(ProtocolBase protocol)
        {
            M2C_SetRecruitBoard recvparam = new M2C_SetRecruitBoard();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.aResult)
            {
                case 0:
                    PlayerParams.UpdateGuildInfo(recvparam.myGuildInfo);
                    if (GeneralWnd<GuildWnd_Ver2>.m_Self != null)
                        GeneralWnd<GuildWnd_Ver2>.m_Self.Init();
                    break;

                case 2:
                    SendNote(5467);
                    break;

                case 1:
                    SendNote(7031);
                    break;

                case 4:
                    SendNote(5468);
                    break;

                case 5:
                    SendNote(7039);
                    break;

                case 3:
                    SendNote(7039);
                    break;

                default:
                    SendNote(5465);
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to editing the guild bulletin board. It uses the same code-to-note
        /// mapping and the same success path as M2C_SetRecruitBoard, so a change to one mapping
        /// should probably be mirrored in the other.
        /// </summary>
        public void M2C_SetBulletinBoard(ProtocolBase protocol)
        {
            M2C_SetBulletinBoard recvparam = new M2C_SetBulletinBoard();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.aResult)
            {
                case 0:
                    PlayerParams.UpdateGuildInfo(recvparam.myGuildInfo);
                    if (GeneralWnd<GuildWnd_Ver2>.m_Self != null)
                        GeneralWnd<GuildWnd_Ver2>.m_Self.Init();
                    break;

                case 2:
                    SendNote(5467);
                    break;

                case 1:
                    SendNote(7031);
                    break;

                case 4:
                    SendNote(5468);
                    break;

                case 5:
                    SendNote(7039);
                    break;

                case 3:
                    SendNote(7039);
                    break;

                default:
                    SendNote(5465);
                    break;
            }
        }

        /// <summary>
        /// Handles the reply to buying an extra guild battle attempt. On success it stores the new
        /// count and items, then resumes the mission battle. Any non-zero code shows note 5465.
        /// </summary>
        public void M2C_AddGuildBattleCount(ProtocolBase protocol)
        {
            M2C_AddGuildBattleCount recvparam = new M2C_AddGuildBattleCount();
            recvparam.Unpack(protocol.Data);

            switch (recvparam.aResult)
            {
                case 0:
                    // The count from the server overwrites the stored value; it is not added to
                    // it. m_GuildMyInfo must already be set, or this assignment throws.
                    PlayerParams.m_GuildMyInfo.iGuildBattleCount = recvparam.iCount;
                    PlayerParams.LoadItemData(recvparam.newItemDatas);
                    PlayerParams.m_ReloadItem = true;
                    
                    if (GeneralWnd<GuildMissionWnd>.m_Self != null)
                        GeneralWnd<GuildMissionWnd>.m_Self.GoMissionBattle(null);
                    break;

                default:
                    SendNote(5465);
                    break;
            }
        }

        #endregion
    }
}
