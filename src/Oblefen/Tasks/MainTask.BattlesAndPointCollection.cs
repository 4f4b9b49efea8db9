/*
 * Handles server-to-client replies on the main task for battle results, item and hero boxes,
 * challenge maps, hero awakening, party saves, battle creation and a point-collection event. Each
 * handler unpacks the raw protocol payload into a typed message and branches on its result code.
 * On success it writes the returned records into the shared GData.PlayerParams and then updates
 * any open window, reached through MainScreen.self or a GeneralWnd<T>.m_Self singleton. On failure
 * it shows a note or alert chosen by a string-table ID. Player data is stored before ReFreshUIData
 * and the window calls, so the UI reads the new values; the challenge-map reply posts a follow-up
 * request, and its answer arrives in the mission-data handler.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FY.Tasks;
using FY.Tasks.Base;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;

namespace Oblefen.Tasks
{
    public partial class MainTask : Task
    {
        // 撞墙无限闯关战斗结束
        public void M2C_HitWallVerifyBattleFunc(ProtocolBase protocol)
        {
            // A fresh message object is built for each packet and filled by Unpack before any
            // field is read; nothing from an earlier packet carries over.
            M2C_HitWallVerifyBattle recvparam = new M2C_HitWallVerifyBattle();
            recvparam.Unpack(protocol.Data);

            // The new hit-wall data is stored whenever the result is success, even when no battle
            // window is open to show the outcome.
            if (recvparam.cResult == (int)_HITWALL_RESULT_DEFINE_._HITWALL_SUCCESS)
            {
                GData.PlayerParams.m_HitWallData = recvparam.aHitWalldata;
                if (MainScreen.self != null && MainScreen.self.m_BattleWnd != null)
                {
                    // The win flag and own injury come from the reply; the second argument is
                    // always 0 here.
                    MainScreen.self.m_BattleWnd.HitWallBattleFinish(recvparam.bWin, 0, recvparam.myInjure);
                    if (recvparam.iReward != 0)
                    {
                        // The reward popup is nested inside the battle-window check, so a nonzero
                        // iReward shows nothing unless that window exists; the amount fills the
                        // {0} slot of string 10174.
                        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0.0f, 0.0f, GData.DEPTH_POPUP3), string.Format(_STRINGDATA_.GetString(10174), recvparam.iReward), null);
                    }
                }
            }

            // These checks are separate ifs rather than else-ifs, but cResult holds one value, so
            // at most one branch runs; any other result code does nothing.
            if (recvparam.cResult == (int)_HITWALL_RESULT_DEFINE_._HITWALL_MISSION_FAIL)
            {
                SendNote(5323, null);
                return;
            }

            if (recvparam.cResult == (int)_HITWALL_RESULT_DEFINE_._HITWALL_HINT_FAIL)
            {
                SendNote(8902, null);
                return;
            }
        }

        // 使用道具
        public void M2C_UseAppointItemBoxFunc(ProtocolBase ptl)
        {
            M2C_UseAppointItemBox recvparam = new M2C_UseAppointItemBox();
            recvparam.Unpack(ptl.Data);

            if (recvparam.cType == (byte)M2C_UseAppointItemBox.ResultType.USE_SUCCESS)
            {
                // The flag must be computed before LoadItemData replaces the local items; for
                // example 12 items held and 13 in the reply gives true, while equal counts give
                // false.
                bool isitemupdate = false;
                if (recvparam.itemData.Length != GData.PlayerParams.m_ItemDatas.Count)
                {
                    isitemupdate = true;
                }
                GData.PlayerParams.LoadItemData(recvparam.itemData);
                // The reload flag is raised after the items are loaded, so any reader that sees it
                // finds the new list already in place.
                GData.PlayerParams.m_ReloadItem = true;

                MainScreen.self.m_BackKeys.PlayBack(null);
                // Item counts are refreshed whenever the item menu is open; the item objects are
                // only rebuilt, and the item data window updated, when the item data window is
                // open as well.
                if (GeneralWnd<ItemMenu>.m_Self != null)
                {
                    GeneralWnd<ItemMenu>.m_Self.UpdateItemNum();
                    if (GeneralWnd<ItemDataWnd>.m_Self != null)
                    {
                        GeneralWnd<ItemMenu>.m_Self.CreateItemObjs(isitemupdate);
                        GeneralWnd<ItemDataWnd>.m_Self.SellOrUseItemUpdateData();
                    }
                }

                // ItemAppointWnd is read without a null check, so this path expects that window to
                // still exist; both the chosen item ID and the received count come from it.
                _ITEMDATA_ data = _GAMEDATA_<uint, _ITEMDATA_>.GetData(GeneralWnd<ItemAppointWnd>.m_Self.m_ChoiceItemID);
                // The text is string 8706, a newline, the item name, and "*N" only when m_GetNum
                // is above zero; m_GetNum 5 gives "name*5", while 0 or less gives the name alone.
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP2), _STRINGDATA_.GetString(8706) + "\n" + data.pName + (GeneralWnd<ItemAppointWnd>.m_Self.m_GetNum <= 0 ? string.Empty : string.Format("*{0}", GeneralWnd<ItemAppointWnd>.m_Self.m_GetNum)), null);
            }
            else if (recvparam.cType == (byte)M2C_UseAppointItemBox.ResultType.FAIL_ITEMBAG_FULL)
            {
                // A full bag and a missing item each show their own note and return; any other
                // result code falls through and does nothing.
                SendNote(8707, null);
                return;
            }
            else if (recvparam.cType == (byte)M2C_UseAppointItemBox.ResultType.FAIL_NOT_ITEM)
            {
                SendNote(4917, null);
                return;
            }
        }

        /// <summary>
        /// Works like the item box handler, but the reply carries hero records as well as items,
        /// and a hero name is shown on success.
        /// </summary>
        public void M2C_UseAppointHeroBoxFunc(ProtocolBase ptl)
        {
            M2C_UseAppointHeroBox recvparam = new M2C_UseAppointHeroBox();
            recvparam.Unpack(ptl.Data);

            if (recvparam.cType == (byte)M2C_UseAppointHeroBox.ResultType.USE_SUCCESS)
            {
                bool isitemupdate = false;
                // The count comparison runs before LoadItemData, for the same reason as in the
                // item box handler: afterwards both sides would match.
                if (recvparam.itemData.Length != GData.PlayerParams.m_ItemDatas.Count)
                {
                    isitemupdate = true;
                }
                // Heroes are updated before items, and both happen before the windows are touched.
                GData.PlayerParams.UpdateHeroData(recvparam.heroData);
                GData.PlayerParams.LoadItemData(recvparam.itemData);
                
                MainScreen.self.m_BackKeys.PlayBack(null);
                // The item data and hero appoint windows are closed, then the item menu is
                // refreshed with no null check, so this path expects ItemMenu to be open.
                GeneralWnd<ItemDataWnd>.DestroyWnd();
                GeneralWnd<HeroAppointWnd>.DestroyWnd();
                GeneralWnd<ItemMenu>.m_Self.UpdateItemNum();
                GeneralWnd<ItemMenu>.m_Self.CreateItemObjs(isitemupdate);
                _HERODATA_ data = _GAMEDATA_<uint, _HERODATA_>.GetData(GeneralWnd<HeroAppointWnd>.m_Self.m_ChoiceHeroID);
                // The hero name fills the {0} slot of string 8806, and ReFreshUIData follows so
                // other views pick up the new hero.
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP2), string.Format(_STRINGDATA_.GetString(8806), data.pName), null);
                ReFreshUIData();
            }
            else if (recvparam.cType == (byte)M2C_UseAppointHeroBox.ResultType.FAIL_ITEMBAG_FULL)
            {
                SendNote(8707, null);
                return;
            }
            else if (recvparam.cType == (byte)M2C_UseAppointHeroBox.ResultType.FAIL_NOT_ITEM)
            {
                SendNote(4918, null);
                return;
            }
        }

        /// <summary>
        /// This handler takes an already unpacked message instead of a raw ProtocolBase; the rest
        /// follows the item box flow.
        /// </summary>
        public void M2C_GetSkillBallFunc(M2C_GetSkillBall recvparam)
        {
            if (recvparam.cType == (byte)M2C_GetSkillBall.ResultType.USE_SUCCESS)
            {
                bool isitemupdate = false;
                // The item count is compared before loading, as in the other box handlers, to
                // choose whether the item objects are rebuilt.
                if (recvparam.itemData.Length != GData.PlayerParams.m_ItemDatas.Count)
                {
                    isitemupdate = true;
                }
                GData.PlayerParams.LoadItemData(recvparam.itemData);
                GData.PlayerParams.m_ReloadItem = true;

                MainScreen.self.m_BackKeys.PlayBack(null);
                // Only the item data window is closed here; the item menu is then used without a
                // null check.
                GeneralWnd<ItemDataWnd>.DestroyWnd();
                GeneralWnd<ItemMenu>.m_Self.UpdateItemNum();
                GeneralWnd<ItemMenu>.m_Self.CreateItemObjs(isitemupdate);

                _ITEMDATA_ data = _GAMEDATA_<uint, _ITEMDATA_>.GetData(GeneralWnd<ItemAppointWnd>.m_Self.m_ChoiceItemID);
                // The item name is appended straight after string 8706, with no newline and no
                // count, unlike the item box message.
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP2), _STRINGDATA_.GetString(8706) + data.pName, null);
            }
            else if (recvparam.cType == (byte)M2C_GetSkillBall.ResultType.FAIL_ITEMBAG_FULL)
            {
                SendNote(8707, null);
                return;
            }
            else if (recvparam.cType == (byte)M2C_GetSkillBall.ResultType.FAIL_NOT_ITEM)
            {
                SendNote(4917, null);
                return;
            }
        }

        // 挑战关卡
        public void M2C_GetChallengeMapDataFunc(ProtocolBase protocol)
        {
            M2C_GetChallengeMapData challengeMapData = new M2C_GetChallengeMapData();
            challengeMapData.Unpack(protocol.Data);

            // Any result other than success leaves the stored data, the window and the request
            // untouched.
            if (challengeMapData.cResult == (int)M2C_GetChallengeMapData.ResultType.GETDATA_SUCCESS)
            {
                GData.PlayerParams.UpdateChallengeData(challengeMapData.aChallengeData);

                // The challenge window is opened before the mission request is posted; the reply
                // handler below calls ChallengeWnd without a null check.
                MainScreen.self.OpenChallengeWnd(challengeMapData);

                C2M_GetChallengeMissionData missionRequest = new C2M_GetChallengeMissionData();
                // The mission request asks for the special map ID just received, so the two
                // replies refer to the same map.
                missionRequest.uMapID = challengeMapData.aChallengeData.uSpMapID;
                NetworkTask.PostPacket(missionRequest);
            }
        }

        /// <summary>
        /// Receives the answer to the request posted by the challenge-map handler and passes it to
        /// the challenge window when the result is success.
        /// </summary>
        public void M2C_GetChallengeMissionDataFunc(ProtocolBase protocol)
        {
            M2C_GetChallengeMissionData challengeMissionData = new M2C_GetChallengeMissionData();
            challengeMissionData.Unpack(protocol.Data);

            if (challengeMissionData.cResult == (int)M2C_GetChallengeMissionData.ResultType.GETDATA_SUCCESS)
            {
                // ChallengeWnd.m_Self is used unchecked, so this relies on the window opened by
                // the challenge-map handler still being present.
                GeneralWnd<ChallengeWnd>.m_Self.OnMissionBtn(challengeMissionData);
            }
        }

        // 英魂升将成功
        public void M2C_AwakeningRankUpFunc(ProtocolBase ptl)
        {
            M2C_AwakeningRankUp awakeRankUpData = new M2C_AwakeningRankUp();
            awakeRankUpData.Unpack(ptl.Data);
            
            // On success, resources, items and the single returned hero are stored first, then the
            // UI is refreshed.
            if (awakeRankUpData.cResult == (byte)M2C_AwakeningRankUp.ResultType.USE_SUCCESS)
            {
                GData.PlayerParams.SetAccResData(awakeRankUpData.accResData);
                GData.PlayerParams.LoadItemData(awakeRankUpData.itemData);
                GData.PlayerParams.m_ReloadItem = true;
                // UpdateHeroData takes an array, so the one hero record is wrapped in a
                // one-element array.
                GData.PlayerParams.UpdateHeroData(new DB_HERO_DATA[] { awakeRankUpData.HeroDBdata});
                ReFreshUIData();
                
                // The success animation plays only when the rank-up window exists and is active in
                // the hierarchy; otherwise the data is still stored.
                if (GeneralWnd<HeroRankUpAwakeningWnd>.m_Self != null && GeneralWnd<HeroRankUpAwakeningWnd>.m_Self.gameObject.activeInHierarchy)
                {
                    GeneralWnd<HeroRankUpAwakeningWnd>.m_Self.ShowSuccessAnim(awakeRankUpData.HeroDBdata);
                }
            }
            else if (awakeRankUpData.cResult == (byte)M2C_AwakeningRankUp.ResultType.FAIL_ITEM_NOT_ENOUGH)
            {
                // Each failure result maps to a note ID and returns; result codes not listed here
                // do nothing.
                SendNote(1508, null);
                return;
            }
            else if (awakeRankUpData.cResult == (byte)M2C_AwakeningRankUp.ResultType.FAIL_HERO_LEVEL_NOT_ENOUGH)
            {
                SendNote(1509, null);
                return;
            }
            else if (awakeRankUpData.cResult == (byte)M2C_AwakeningRankUp.ResultType.FAIL_CANOT_USE)
            {
                SendNote(1507, null);
                return;
            }
            else if (awakeRankUpData.cResult == (byte)M2C_AwakeningRankUp.ResultType.FAIL_MAX_RANK)
            {
                SendNote(1507, null);
                return;
            }
        }

        // 保存队伍
        public void M2C_SavePartyFunc(ProtocolBase protocol)
        {
            M2C_SaveParty m2c_SaveParty = new M2C_SaveParty();
            m2c_SaveParty.Unpack(protocol.Data);
            
            // On success the method returns straight away, so the failure checks below are reached
            // only for other result codes.
            if (m2c_SaveParty.cType == (byte)M2C_SaveParty.ResultType.SAVE_SUCCESS)
            {
                // The party is applied only when the array has exactly _MAX_POS_ entries; a
                // success reply with any other length is ignored without a note.
                if (m2c_SaveParty.LogParty.Length == (byte)_PARTY_POS_DEFINE_._MAX_POS_)
                {
                    GData.PlayerParams.LoadParty(m2c_SaveParty.LogParty);
                    ReFreshUIData();
                }
                return;
            }

            // The failure checks are separate ifs, and each shows its own note; unknown result
            // codes end silently.
            if (m2c_SaveParty.cType == (byte)M2C_SaveParty.ResultType.FAIL_HERO_NOT_FOUND)
            {
                SendNote(4631, null);
                return;
            }

            if (m2c_SaveParty.cType == (byte)M2C_SaveParty.ResultType.FAIL_HERO_HP_ZERO)
            {
                SendNote(4627, null);
                return;
            }

            if (m2c_SaveParty.cType == (byte)M2C_SaveParty.ResultType.FAIL_DB_DATA_ERR)
            {
                SendNote(4628, null);
                return;
            }
            
        }

        /// <summary>
        /// 创建战斗
        /// </summary>
        public void M2C_CreateBattle(ProtocolBase protocol)
        {
            M2C_CreateBattle recvparam = new M2C_CreateBattle();
            recvparam.Unpack(protocol.Data);

            // With no main screen the whole reply is dropped, including the resource update on
            // success.
            if (MainScreen.self != null)
            {
                // The result byte is cast to the C2M_CreateBattle result enum, which this reply
                // shares.
                switch ((C2M_CreateBattle.ResultType)recvparam.cResultType)
                {
                    case C2M_CreateBattle.ResultType.SUCCESS_:
                        {
                            // The second condition is the exact complement of the first, so
                            // exactly one branch runs: a non-idle friend is updated, while an idle
                            // friend is removed from the random friend list.
                            if (recvparam.FriendData.dbFriendData.uStatus != (int)FRIEND_STATUS_DEFINE_._IDLE_FRIEND_)
                            {
                                GData.PlayerParams.UpdaFriendData(recvparam.FriendData);
                            }
                            else if (recvparam.FriendData.dbFriendData.uStatus == (int)FRIEND_STATUS_DEFINE_._IDLE_FRIEND_)
                            {
                                // The random friend list is keyed by the invite ID that
                                // LoginID2InviteID derives from the friend's login ID, not by the
                                // login ID itself.
                                GData.PlayerParams.m_RandomFriendDatas.Remove(SVR_DEFINE.LoginID2InviteID(recvparam.FriendData.dbFriendData.lFAid));
                            }

                            // Resources are set and the UI refreshed before the battle window is
                            // prepared, so the window sees the updated values.
                            GData.PlayerParams.SetAccResData(recvparam.accResData);
                            ReFreshUIData();
                            // The enemies, map, drop bonus, tech IDs, wave items, random seed and
                            // start time all come from the server reply.
                            MainScreen.self.BeforeOpenBattleWnd(recvparam.RightHeros, recvparam.uMapID, recvparam.fDropRateBonus, recvparam.uTechDataIDs, recvparam.cGetWaveDataItems, recvparam.nSeed, recvparam.lBattleStartTime);

                            // close resend wnd
                            if (NewHandWnd.m_Self != null)
                            {
                                NewHandWnd.m_Self.CloseResend();
                            }
                            break;
                        }
                    case C2M_CreateBattle.ResultType.FAIL_NO_ENOUGH_AP:
                        {
                            // RecoverAp is passed as the callback for this note.
                            SendNote(5001, RecoverAp);
                            break;
                        }
                    case C2M_CreateBattle.ResultType.FAIL_PARTY_HEROS_ZERO:
                    // No party heroes and all party heroes dead share one note and both return to
                    // the main window.
                    case C2M_CreateBattle.ResultType.FAIL_PARTY_HEROS_DEAD:
                        {
                            SendNote(5002, MainScreen.self.OpenMainWnd);
                            break;
                        }
                    case C2M_CreateBattle.ResultType.FAIL_MAP_NOT_FOUND:
                        {
                            SendNote(5011, MainScreen.self.OpenMainWnd);
                            break;
                        }
                    default:
                        {
                            // Any unlisted result shows the generic note 5323, which several other
                            // handlers also use for state errors.
                            SendNote(5323, MainScreen.self.OpenMainWnd);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Does nothing unless PartyWnd is open. Otherwise it re-enables the back button and
        /// unblocks the bottom menu. It restores the go-battle label, alpha, position and scale to
        /// fixed values. It then opens the recover-AP window at popup depth 3 with no back-button
        /// type.
        /// </summary>
        private void RecoverAp()
        {
            if (GeneralWnd<PartyWnd>.m_Self != null)
            {
                MainScreen.self.m_BackKeys.m_BackBtn.gameObject.SetActive(true);
                MainScreen.self.m_MenuBottoms.SetBlock(false, false);
                NGUITools.SetActive(GeneralWnd<PartyWnd>.m_Self.m_GoBattleLabel.gameObject, true);
                GeneralWnd<PartyWnd>.m_Self.m_GoBattleBtnBg.alpha = 1f;
                GeneralWnd<PartyWnd>.m_Self.m_GoBattleBtnBg.transform.localPosition = new Vector3(-5f, -440f, -1f);
                GeneralWnd<PartyWnd>.m_Self.m_GoBattleBtnBg.transform.localScale = new Vector3(361f, 96f, 1f);
                MainScreen.self.OpenRecoverApWnd(MainScreen.self.gameObject, new Vector3(0f, 0f, GData.DEPTH_POPUP3), BackKeys.BackBtnType.NULL, false);
            }
        }

        /// <summary>
        /// Items are loaded and flagged for reload with no result check, before the battle window
        /// is told which command to replay from.
        /// </summary>
        public void M2C_BattleRebirth(ProtocolBase protocol)
        {
            M2C_BattleRebirth recvcommand = new M2C_BattleRebirth();
            recvcommand.Unpack(protocol.Data);
            GData.PlayerParams.LoadItemData(recvcommand.UpdateItem);

            GData.PlayerParams.m_ReloadItem = true;

            // Both MainScreen.self and its battle window must exist for RebirthAct to run; the
            // item update above happens either way.
            if (MainScreen.self != null)
            {
                if (MainScreen.self.m_BattleWnd != null)
                {
                    MainScreen.self.m_BattleWnd.RebirthAct(recvcommand.nThCmd);
                }
            }
        }

        /// <summary>
        /// Replaces the special-area map list from the reply, then notifies whichever of three
        /// windows are open.
        /// </summary>
        public void M2C_LoadSPArea(ProtocolBase protocol)
        {
            M2C_LoadSPArea m2c_LoadSPArea = new M2C_LoadSPArea();
            m2c_LoadSPArea.Unpack(protocol.Data);

            // Clear empties the existing list object, so any other holder of that reference also
            // sees it empty; the field then points to a new list built from the reply.
            GData.PlayerParams.m_SpecialMapData.Clear();
            GData.PlayerParams.m_SpecialMapData = m2c_LoadSPArea.aSPMapDatas.ToList();

            // The flag is true when CheckNewHandFlag returns false for NEW_HAND_16, so MapWnd2 is
            // notified only when that check returns true.
            bool isZhouMuOpen = !GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.NEW_HAND_16);
            if (GeneralWnd<MapWnd2>.m_Self != null && !isZhouMuOpen)
            {
                GeneralWnd<MapWnd2>.m_Self.OnM2C_LoadSPArea(m2c_LoadSPArea);
            }

            // The book and quest windows are notified whenever they are open, regardless of the
            // new-hand flag.
            if (GeneralWnd<VientianeBookWnd>.m_Self != null)
            {
                GeneralWnd<VientianeBookWnd>.m_Self.OpenActiveMap(m2c_LoadSPArea);
            }

            if (GeneralWnd<QuestWnd>.m_Self != null)
            {
                GeneralWnd<QuestWnd>.m_Self.OpenActiveMap(m2c_LoadSPArea);
            }
        }
        /// <summary>
        /// Replaces the activity map list with a new list built from the reply; no result code is
        /// checked.
        /// </summary>
        public void M2C_LoadActivityMap(ProtocolBase protocol)
        {
            M2C_LoadActivityMap m2c_LoadActivityMap = new M2C_LoadActivityMap();
            m2c_LoadActivityMap.Unpack(protocol.Data);
            GData.PlayerParams.m_ActivityDatas = m2c_LoadActivityMap.aActivityMapDatas.ToList();
        }

        /// <summary>
        /// The server settings are kept only on MainScreen, so they are dropped if the main screen
        /// does not exist.
        /// </summary>
        public void M2C_LoadServerSet(ProtocolBase protocol)
        {
            M2C_LoadServerSet m2c_LoadServerset = new M2C_LoadServerSet();
            m2c_LoadServerset.Unpack(protocol.Data);

            if (MainScreen.self != null)
            {
                MainScreen.self.m_ServerSet = m2c_LoadServerset.serversets;
            }
        }
        public void M2C_BossVerifyBattleFunc(ProtocolBase protocol)
        {
            M2C_BossVerifyBattle recvparam = new M2C_BossVerifyBattle();
            recvparam.Unpack(protocol.Data);

            {
                // A result of 0 passes the boss HP, own injury and fight data to the battle
                // window; the later checks are separate ifs and compare against other result
                // values.
                if (recvparam.cResult == 0  && MainScreen.self != null && MainScreen.self.m_BattleWnd != null)
                {
					MainScreen.self.m_BattleWnd.BossBattleFinish(recvparam.bWin, 0, 
					                                             recvparam.BossHP, recvparam.myInjure, 
					                                             recvparam.cBossFightData);
                }
            }

            // These two failures show notes and return; the sky-ladder branch below is reached
            // only for other results.
            if (recvparam.cResult == (int)_BOSS_RESULT_DEFINE_._BOSS_MISSION_FAIL)
            {
                SendNote(5323, null);
                return;
            }

            if (recvparam.cResult == (int)_BOSS_RESULT_DEFINE_._BOSS_HINT_FAIL)
            {
                SendNote(8902, null);
                return;
            }

            //挑战天梯boss特殊处理
            if (recvparam.cResult == (int)M2C_BossVerifyBattle.ResultType.SUCCESS_TIAN_BOSS)
            {
                if (MainScreen.self != null && MainScreen.self.m_BattleWnd != null)
                {
                    MainScreen.self.m_BattleWnd.BossBattleFinish(recvparam.bWin, 0, 0, 0, recvparam.cBossFightData);
                    SendNote(9365, null);
                }
            }
        }

        /// <summary>
        /// Reward items are applied only on success, but the battle window receives the whole reply
        /// on every path, so it handles failure results itself; MainScreen.self is used without a
        /// null check.
        /// </summary>
        public void M2C_AddendumBossVerifyBattleFunc(ProtocolBase protocol)
        {
            M2C_AddendumBossVerifyBattle recvparam = new M2C_AddendumBossVerifyBattle();
            recvparam.Unpack(protocol.Data);

            if (recvparam.cResult == (int)M2C_AddendumBossVerifyBattle.ResultType.BOSS_SUCCESS)
            {
                foreach (var dbItemData in recvparam.GetReward)
                {
                    // Entries whose lUniqID is 0 are skipped, so only items with a unique ID reach
                    // UpdateItem.
                    if (dbItemData.lUniqID != 0)
                        GData.PlayerParams.UpdateItem(dbItemData);
                }
                // The UI is refreshed after every reward item is stored and before the battle
                // window shows the result.
                ReFreshUIData();
                MainScreen.self.m_BattleWnd.BattleFinishByAddBoss(recvparam);
                return;
            }
            MainScreen.self.m_BattleWnd.BattleFinishByAddBoss(recvparam);

        }

        public void M2C_GuildVerifyBattleFunc(ProtocolBase protocol)
        {
            M2C_GuildVerifyBattle m2cGuildVerifyBattle = new M2C_GuildVerifyBattle();
            m2cGuildVerifyBattle.Unpack(protocol.Data);
            // The success path updates data only when the battle window exists; each failure shows
            // an alert whose callback is ErrorGuildVerifyBattle.
            switch (m2cGuildVerifyBattle.iResult)
            {
                case (int)M2C_GuildVerifyBattle.ResultType.SUCCESS:
                    if (MainScreen.self != null && MainScreen.self.m_BattleWnd != null)
                    {
                        //foreach dbitemdata 道具更新
                        if (m2cGuildVerifyBattle.AddRewardItems != null)
                        {
                            foreach (DB_ITEM_DATA newItemData in m2cGuildVerifyBattle.AddRewardItems)
                            {
                                GData.PlayerParams.UpdateItem(newItemData);
                            }
                        }
                        if (m2cGuildVerifyBattle.AddHeros != null)
                        {
                            GData.PlayerParams.UpdateHeroData(m2cGuildVerifyBattle.AddHeros);
                        }
                        // Guild info, own guild info, resources and points are all stored before
                        // the refresh, so the refreshed UI reads them together.
                        GData.PlayerParams.UpdateGuildInfo(m2cGuildVerifyBattle.guildInfo);
                        GData.PlayerParams.UpdateGuildMyInfo(m2cGuildVerifyBattle.guildMyInfo);
                        GData.PlayerParams.SetAccResData(m2cGuildVerifyBattle.AccResData);
                        GData.PlayerParams.SetPointsData(m2cGuildVerifyBattle.PointsData);

                        ReFreshUIData();

                        // A generic verify-battle message is built from the guild reply so the
                        // shared BattleFinish path can show it; bFirstWin is always false.
                        M2C_VerifyBattle m2cverifybattle = new M2C_VerifyBattle();
                        m2cverifybattle.AccResData = m2cGuildVerifyBattle.AccResData;
                        m2cverifybattle.AddHeros = m2cGuildVerifyBattle.AddHeros;
                        m2cverifybattle.AddRewardItems = m2cGuildVerifyBattle.AddRewardItems;
                        // The reward XID list holds each reward item's uXID in order; items with
                        // uXIDs 101 and 205 give [101, 205], and no items give an empty array.
                        List<uint> rewardItemXIDs = new List<uint>();
                        if (m2cGuildVerifyBattle.AddRewardItems != null)
                        {
                            foreach (DB_ITEM_DATA rewardItem in m2cGuildVerifyBattle.AddRewardItems)
                            {
                                rewardItemXIDs.Add(rewardItem.uXID);
                            }
                        }
                        m2cverifybattle.RewardItemXIDs = rewardItemXIDs.ToArray();
                        m2cverifybattle.bFirstWin = false;
                        m2cverifybattle.bWin = m2cGuildVerifyBattle.bWin;
                        m2cverifybattle.nAddMeltingPotExp = m2cGuildVerifyBattle.nAddMeltingPotExp;
                        m2cverifybattle.nAddMoney = m2cGuildVerifyBattle.nAddMoney;
                        m2cverifybattle.nAddPlayerExp = m2cGuildVerifyBattle.nAddPlayerExp;
                        m2cverifybattle.PointsData = m2cGuildVerifyBattle.PointsData;
                        m2cverifybattle.uExtraItem = m2cGuildVerifyBattle.uExtraItem;
                        MainScreen.self.m_BattleWnd.BattleFinish(m2cverifybattle);
                    }

                    break;
                case (int)M2C_GuildVerifyBattle.ResultType.FAIL_TIMEOUT:
                    // Each listed failure uses its own string ID; any other result code falls to
                    // the default, which uses 5216.
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(2426), ErrorGuildVerifyBattle);

                    break;
                case (int)M2C_GuildVerifyBattle.ResultType.FAIL_GuildScore:
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(5465), ErrorGuildVerifyBattle);

                    break;
                case (int)M2C_GuildVerifyBattle.ResultType.FAIL_BattleMiss:
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(5467), ErrorGuildVerifyBattle);

                    break;
                case (int)M2C_GuildVerifyBattle.ResultType.FAIL_NOT_FOUND_NOT_ENOUGH_prey:
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(7031), ErrorGuildVerifyBattle);

                    break;
                case (int)M2C_GuildVerifyBattle.ResultType.FAIL_GuildResult:
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(5468), ErrorGuildVerifyBattle);

                    break;
                default:
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(5216), ErrorGuildVerifyBattle);

                    break;
            }

        }

        // 聚点收集活动取得数据
        public void M2C_GetPointCollectionFunc(ProtocolBase protocol)
        {
            M2C_GetPointCollection m2c_GetPointCollection = new M2C_GetPointCollection();
            m2c_GetPointCollection.Unpack(protocol.Data);

            // Both success codes store the data and open the window; bResult is passed on, so the
            // window can tell the time-over case apart.
            switch ((M2C_GetPointCollection.ResultType)m2c_GetPointCollection.bResult)
            {
                case M2C_GetPointCollection.ResultType.GETDATA_SUCCESS:
                case M2C_GetPointCollection.ResultType.GETDATA_SUCCESS_TIME_OVER:
                    GData.PlayerParams.m_MyPointCollectionData = m2c_GetPointCollection.cPointCollectionData;
                    MainScreen.self.OpenPointCollectionWnd(m2c_GetPointCollection.iActID, m2c_GetPointCollection.bResult, m2c_GetPointCollection.cChampionData, m2c_GetPointCollection.cChampionTalk, m2c_GetPointCollection.lEndTime, m2c_GetPointCollection.iMyRank, m2c_GetPointCollection.iBannerPic);
                    break;
                // A missing map shows note 8902 and opens the map window; any other result is
                // ignored.
                case M2C_GetPointCollection.ResultType.FAIL_NOT_MAP:
                    SendNote(8902, null);
                    MainScreen.self.OpenMapWnd();
                    break;
                default:
                    break;
            }
        }
        // 聚点收集活动取得默认英雄所需数据
        public void M2C_GetPointCollectionDefFunc(ProtocolBase protocol)
        {
            M2C_GetPointCollectionDef m2c_GetPointCollectionDef = new M2C_GetPointCollectionDef();
            m2c_GetPointCollectionDef.Unpack(protocol.Data);

            switch ((M2C_GetPointCollectionDef.ResultType)m2c_GetPointCollectionDef.bResult)
            {
                case M2C_GetPointCollectionDef.ResultType.GETDATA_SUCCESS:
                    // The ready window is set only while the point-collection window is waiting
                    // for this reply, as shown by m_bOnGetDef.
                    if (GeneralWnd<PointCollectionWnd>.m_Self != null && GeneralWnd<PointCollectionWnd>.m_Self.m_bOnGetDef)
                    {
                        GeneralWnd<PointCollectionWnd>.m_Self.SetReadyWnd(m2c_GetPointCollectionDef.cDefHeros);
                    }
                    break;
                case M2C_GetPointCollectionDef.ResultType.FAIL_STATE_ERROR:
                    // A state error shows a note only when the window was waiting; otherwise it is
                    // silent.
                    if (GeneralWnd<PointCollectionWnd>.m_Self != null && GeneralWnd<PointCollectionWnd>.m_Self.m_bOnGetDef)
                    {
                        SendNote(5323, null);
                    }
                    break;
                case M2C_GetPointCollectionDef.ResultType.FAIL_NOT_MAP:
                    SendNote(8902, null);
                    MainScreen.self.OpenMapWnd();
                    break;
                case M2C_GetPointCollectionDef.ResultType.FAIL_PARTY_ALL_DEAD:
                    SendNote(9011, null);
                    break;
                case M2C_GetPointCollectionDef.ResultType.FAIL_NO_ENOUGH_AP:
                    SendNote(9012, null);
                    break;
                // This success variant calls OnGetAPBtn whenever the window exists, without
                // checking m_bOnGetDef.
                case M2C_GetPointCollectionDef.ResultType.GETDATA_SUCCESS_AND_UPDATE:
                    if (GeneralWnd<PointCollectionWnd>.m_Self != null)
                    {
                        GeneralWnd<PointCollectionWnd>.m_Self.OnGetAPBtn();
                    }
                    break;
                default:
                    break;
            }

            // The waiting flag is cleared after every result, so each reply uses it up once,
            // whatever its code.
            if (GeneralWnd<PointCollectionWnd>.m_Self != null && GeneralWnd<PointCollectionWnd>.m_Self.m_bOnGetDef)
            {
                GeneralWnd<PointCollectionWnd>.m_Self.m_bOnGetDef = false;
            }
        }
        // 聚点收集活动购买体力
        public void M2C_BuyPointCollectionAPFunc(ProtocolBase protocol)
        {
            M2C_BuyPointCollectionAP m2c_BuyPointCollectionAP = new M2C_BuyPointCollectionAP();
            m2c_BuyPointCollectionAP.Unpack(protocol.Data);

            switch ((M2C_BuyPointCollectionAP.ResultType)m2c_BuyPointCollectionAP.bResult)
            {
                // On success the collection data, items and points are all stored before the
                // refresh, and then note 9014 is shown.
                case M2C_BuyPointCollectionAP.ResultType.BUY_CP_SUCCESS:
                    GData.PlayerParams.m_MyPointCollectionData = m2c_BuyPointCollectionAP.cPointCollectionData;
                    GData.PlayerParams.LoadItemData(m2c_BuyPointCollectionAP.aAllItems);
                    GData.PlayerParams.m_ReloadItem = true;
                    GData.PlayerParams.SetPointsData(m2c_BuyPointCollectionAP.cPointsData);
                    ReFreshUIData();
                    SendNote(9014, null);
                    break;
                // Each failure shows its own note without changing stored data; unlisted codes do
                // nothing.
                case M2C_BuyPointCollectionAP.ResultType.FAIL_STATE_ERROR:
                    SendNote(5323, null);
                    break;
                case M2C_BuyPointCollectionAP.ResultType.FAIL_NOT_MAP:
                    SendNote(8902, null);
                    break;
                case M2C_BuyPointCollectionAP.ResultType.FAIL_NO_ENOUGH_AP:
                    SendNote(9023, null);
                    break;
                case M2C_BuyPointCollectionAP.ResultType.FAIL_NO_ENOUGH_DIAMOND:
                    SendNote(1216, null);
                    break;
                default:
                    break;
            }
        }

        // 得到Boss战装备领取
        public void M2C_GetBossFightAccItemFunc(ProtocolBase protocol)
        {
            M2C_GetBossFightAccItem m2c_GetBossAcc = new M2C_GetBossFightAccItem();
            m2c_GetBossAcc.Unpack(protocol.Data);

            switch(( M2C_GetBossFightAccItem.ResultType)m2c_GetBossAcc.cResult)
            {
                // The boss fight data and items are stored first; then the bonus type window is
                // reset with the item ID, if the boss fight window is open.
                case M2C_GetBossFightAccItem.ResultType.szSUCCESS:
                    GData.PlayerParams.m_DBBossFightData = m2c_GetBossAcc.DBBossData;
                    GData.PlayerParams.LoadItemData(m2c_GetBossAcc.aAllItems);
                    GData.PlayerParams.m_ReloadItem = true;
                    if(GeneralWnd<BossFightWnd>.m_Self != null)
                    {
                        GeneralWnd<BossFightWnd>.m_Self.ReSetChangeBonusTypeWnd(m2c_GetBossAcc.itemID);
                    }
                    break;
                // A missing map shows a note and then opens the map window; the other failures
                // only show a note.
                case M2C_GetBossFightAccItem.ResultType.szFAIL_NO_MAP:
                    SendNote(8923, null);
                    MainScreen.self.OpenMapWnd();
                    break;
                case M2C_GetBossFightAccItem.ResultType.szFAIL_STATE_ERROR:
                    SendNote(5323, null);
                    break;
                case M2C_GetBossFightAccItem.ResultType.szFAIL_NOT_OPEN:
                    SendNote(8924, null);
                    break;
                case M2C_GetBossFightAccItem.ResultType.szFAIL_NO_ENOUGH_TIEM:
                    SendNote(8925, null);
                    break;
                default:
                    break;
            }
        }

        // 取得聚点收集活动官方道具
        public void M2C_GetPointCollectionAccItem(ProtocolBase protocol)
        {
            M2C_GetPointCollectionAccItem m2c_GetPointCollectionAccItem = new M2C_GetPointCollectionAccItem();
            m2c_GetPointCollectionAccItem.Unpack(protocol.Data);

            // The full namespace names the message type, whose simple name this method also has.
            switch ((TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetPointCollectionAccItem.ResultType)m2c_GetPointCollectionAccItem.bResult)
            {
                case TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetPointCollectionAccItem.ResultType.szSUCCESS:
                    // Same flow as the boss fight item reply, except that the collection data is
                    // stored and PointCollectionWnd is reset.
                    GData.PlayerParams.m_MyPointCollectionData = m2c_GetPointCollectionAccItem.cPointCollectionData;
                    GData.PlayerParams.LoadItemData(m2c_GetPointCollectionAccItem.aAllItems);
                    GData.PlayerParams.m_ReloadItem = true;
                    if (GeneralWnd<PointCollectionWnd>.m_Self != null)
                    {
                        GeneralWnd<PointCollectionWnd>.m_Self.ReSetChangeBonusTypeWnd(m2c_GetPointCollectionAccItem.itemID);
                    }
                    break;
                case TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetPointCollectionAccItem.ResultType.szFAIL_NO_MAP:
                    SendNote(8923, null);
                    MainScreen.self.OpenMapWnd();
                    break;
                case TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetPointCollectionAccItem.ResultType.szFAIL_STATE_ERROR:
                    SendNote(5323, null);
                    break;
                case TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetPointCollectionAccItem.ResultType.szFAIL_NOT_OPEN:
                    SendNote(8924, null);
                    break;
                case TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetPointCollectionAccItem.ResultType.szFAIL_NO_ENOUGH_TIEM:
                    SendNote(8925, null);
                    break;
                default:
                    break;
            }
        }
        // 取得聚点收集活动排名奖励
        public void M2C_GetPointCollectionRankRewardFunc(ProtocolBase protocol)
        {
            M2C_GetPointCollectionRankReward m2c_GetPointCollectionRankReward = new M2C_GetPointCollectionRankReward();
            m2c_GetPointCollectionRankReward.Unpack(protocol.Data);

            // On success the collection data and items are stored, then the rank reward window is
            // reset with the item ID, if the collection window is open.
            switch ((M2C_GetPointCollectionRankReward.ResultType)m2c_GetPointCollectionRankReward.bResult)
            {
                case M2C_GetPointCollectionRankReward.ResultType.GETDATA_SUCCESS:
                    GData.PlayerParams.m_MyPointCollectionData = m2c_GetPointCollectionRankReward.cPointCollectionData;
                    GData.PlayerParams.LoadItemData(m2c_GetPointCollectionRankReward.aAllItems);
                    GData.PlayerParams.m_ReloadItem = true;
                    if (GeneralWnd<PointCollectionWnd>.m_Self != null)
                    {
                        GeneralWnd<PointCollectionWnd>.m_Self.ReSetClearRankRewardWnd(m2c_GetPointCollectionRankReward.itemID);
                    }
                    break;
                // Each failure shows a note and changes no data; unlisted result codes do nothing.
                case M2C_GetPointCollectionRankReward.ResultType.FAIL_RANK_NOT_ENOUGH:
                    SendNote(9045, null);
                    break;
                case M2C_GetPointCollectionRankReward.ResultType.Fail_STATE_ERROR:
                    SendNote(5323, null);
                    break;
                case M2C_GetPointCollectionRankReward.ResultType.FAIL_GETED:
                    SendNote(9046, null);
                    break;
                case M2C_GetPointCollectionRankReward.ResultType.FAIL_NOT_MAP:
                    SendNote(8925, null);
                    break;
                default:
                    break;
            }
        }
    }
}
