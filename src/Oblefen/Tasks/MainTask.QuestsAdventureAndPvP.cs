/*
 * Handles server replies for quests, achievements, adventures, daily gifts, in-app billing, PvP
 * and training battles. Each reply handler unpacks its protocol or takes an already built one,
 * writes the result into GData.PlayerParams, and then updates only the windows that are currently
 * open, which it detects through their static self references. On quest completion, control
 * continues through alert callbacks: LvUpShow opens the level-up tip, the tip then runs
 * IsQuestNewHandEndDoLvUpNewHand, and that in turn leads to CheckLvUpNewHand. Failures are
 * reported through SendNote with a string-table ID, and result values with no matching case do
 * nothing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using FY;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using FY.Battle;
using FY.Tasks.Base;
using TELRELIN.GameData;

namespace Oblefen.Tasks
{
	public partial class MainTask : Task
	{
		#region QUEST
		// 완료된 업적에 따른 보상 지급
		public void M2C_FinishAchievementFunc( ProtocolBase protocol )
		{
			M2C_FinishAchievement recvparam = new M2C_FinishAchievement() ;
			recvparam.Unpack( protocol.Data ) ;
			// Only the listed results are handled. Any other value leaves player data and the UI
			// unchanged.
			switch( recvparam.GetAndSetResult )
			{
			case M2C_FinishAchievement.RESULT.SUCCESS:		// 성공
				GData.PlayerParams.SetAccResData( recvparam.accResData ) ;
				ReFreshUIData() ;
				// ReFreshUIData runs before the achievement is updated, so the achievement-point
				// refresh it triggers sees the data from before this update.
				GData.PlayerParams.UpdateAchievement( recvparam.AchievementData );
				// 아이템 번들 경험치 정보 로드
				GData.PlayerParams.LoadItemData( recvparam.UpdateItem ) ;
				GData.PlayerParams.m_ReloadItem = true ;
				if(MainScreen.self.m_QuestWndList != null
					&& MainScreen.self.m_QuestWndList.m_QuestWnd != null)
				{
					MainScreen.self.m_QuestWndList.m_QuestWnd.CloseQuestTip() ;
					MainScreen.self.m_QuestWndList.m_QuestWnd.RemoveAchievementObj(recvparam.AchievementData.XID);
					// The reward note appears only while the quest window exists. Otherwise the
					// reward is applied with no message.
					SendNote(_STRINGDATA_.GetString(5110) + _GAMEDATA_<uint, _ACHIEVEMENT_>.GetData(recvparam.AchievementData.XID).GetRewardString()) ;
				}
				break ;
			case M2C_FinishAchievement.RESULT.NO_DATA:		// 업적 데이터가 등록되지 않았음
				SendNote(4312) ;
				break ;
			case M2C_FinishAchievement.RESULT.INVALID_DATA:	// 업적 데이터가 검증에 실패했음
				SendNote(4806) ;    // “퀘스트 검증 오류”
				break ;
			case M2C_FinishAchievement.RESULT.MIS_MATCH:		// 잘못된 요청을 받았음
				SendNote(4807) ;    // “잘못된 요청입니다.“
				break ;
			case M2C_FinishAchievement.RESULT.FULL_ITEM_BOX:			// 아이템 보관함이 가득차 있습니다.
				SendNote(3009) ;
				break ;
			}
		}
        
		// 완료된 퀘스트에 따른 보상 지급
		public void M2C_FinishQuestFunc( ProtocolBase protocol )
		{
			M2C_FinishQuest recvparam = new M2C_FinishQuest() ;
			recvparam.Unpack( protocol.Data ) ;
			switch( recvparam.GetAndSetResult )
			{
			case M2C_FinishQuest.RESULT.SUCCESS:		//성공
				// The level must be captured before the next line applies the new resources, so
				// the level-up tip can compare the old level with the new one.
				LvUpTip.n_OldLevel = GData.PlayerParams.m_SelfData.nLevel ;
				bool bLvUp = GData.PlayerParams.SetAccResDataAndReturnIsLvUp( recvparam.accResData ) ;
				GData.PlayerParams.SetPointsData( recvparam.aPointsData ) ;
				// 아이템 번들 경험치 정보 로드
				GData.PlayerParams.LoadItemData( recvparam.UpdateItem ) ;
				GData.PlayerParams.m_ReloadItem = true ;
				// 퀘스트 번들 데이터 로드
				GData.PlayerParams.LoadQuestData( recvparam.UpdateQuestData ) ;
				// The refresh comes after items and quests are loaded so the UI reflects all of
				// them.
				ReFreshUIData() ;
				
				// 초대받은 친구 정보 업데이트
				if( GeneralWnd<InviteRewardWnd>.m_Self != null )
				{
					GeneralWnd<InviteRewardWnd>.m_Self.UpdateList() ;
				}
				
				if(GeneralWnd<ActivityWnd>.m_Self != null)
				{
					GeneralWnd<ActivityWnd>.m_Self.UpdateData() ;
				}
	
				if(MainScreen.self.m_QuestWndList != null)
				{
					if(MainScreen.self.m_QuestWndList.m_QuestWnd != null)
					{
						if(MainScreen.self.m_QuestWndList.m_QuestWnd.m_QuestTarget != null)
						{
							_QUESTDATA_ questData = _GAMEDATA_<uint, _QUESTDATA_>.GetData( MainScreen.self.m_QuestWndList.m_QuestWnd.m_QuestTarget.m_QuestDBData.uQuestID) ;
							// A nonzero end-talk ID plays the talk scene, which receives the
							// level-up flag and reward string in place of an alert. When the ID is
							// zero, an alert is shown instead. Its callback is LvUpShow after a
							// level-up and IsQuestNewHand otherwise.
							if( questData.uEDTalk != 0 )
							{
								// The talk window is created lazily on first use, parented under
								// the main screen and placed at its stored local position, then
								// kept for later quests.
								if( MainScreen.self.m_TalkWnd == null )
								{
									MainScreen.self.m_TalkWnd = GData.dataLoadManager.LoadObject("TalkWnd","ResGUI/TalkWnd/").GetComponent<TalkWnd>() ;
									MainScreen.self.m_TalkWnd.transform.parent = MainScreen.self.transform ;
									MainScreen.self.m_TalkWnd.transform.localPosition = MainScreen.self.m_TalkWndLocPos ;
									NGUITools.SetActive( MainScreen.self.m_TalkWnd.gameObject, true ) ;
								}
								MainScreen.self.m_TalkWnd.ObjShow(true) ;
								MainScreen.self.m_TalkWnd.MainTalkPlay(questData.uEDTalk, null, false, bLvUp, recvparam.pRewardString) ;
							}
							else if( !bLvUp )
							{
								AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),  
									_STRINGDATA_.GetString(5110) + recvparam.pRewardString, IsQuestNewHand ) ;
							}
							else
							{
								AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),  
									_STRINGDATA_.GetString(5110) + recvparam.pRewardString, LvUpShow ) ;
							}
						}
						else
						{
							if( !bLvUp )
							{
								AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),  
									_STRINGDATA_.GetString(5110) + recvparam.pRewardString, IsQuestNewHand ) ;
							}
							else
							{
								AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),  
									_STRINGDATA_.GetString(5110) + recvparam.pRewardString, LvUpShow ) ;
							}
						}
						// The tip is closed and the list rebuilt on every success path that
						// reaches the quest window, whichever alert was chosen above.
						MainScreen.self.m_QuestWndList.m_QuestWnd.CloseQuestTip() ;
						MainScreen.self.m_QuestWndList.m_QuestWnd.UpdateQuestList() ;
					}
					else if( MainScreen.self.m_QuestWndList.gameObject.activeInHierarchy
						&& GeneralWnd<QuestWnd>.m_Self == null )
					{
						MainScreen.self.m_QuestWndList.SetGuideQuest() ;
						if( !bLvUp )
						{
							AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),  
								_STRINGDATA_.GetString(5110) + recvparam.pRewardString, IsQuestNewHand ) ;
						}
						else
						{
							AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),  
								_STRINGDATA_.GetString(5110) + recvparam.pRewardString, LvUpShow ) ;
						}
					}
				}
				else
				{
					if( !bLvUp )
					{
						AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),  
							_STRINGDATA_.GetString(5110) + recvparam.pRewardString, IsQuestNewHand ) ;
					}
					else
					{
						AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),  
							_STRINGDATA_.GetString(5110) + recvparam.pRewardString, LvUpShow ) ;
					}
				}
				break ;
			case M2C_FinishQuest.RESULT.NO_DATA:		// 퀘스트 데이터가 등록되지 않았음
				SendNote(4312) ;
				break ;
			case M2C_FinishQuest.RESULT.INVALID_DATA:	// 퀘스트 데이터가 검증에 실패했음
				SendNote(4806) ;    // “퀘스트 검증 오류”
				break ;
			case M2C_FinishQuest.RESULT.MIS_MATCH:		// 잘못된 요청을 받았음
				SendNote(4807) ;    // “잘못된 요청입니다.“
				break ;
			case M2C_FinishQuest.RESULT.FULL_ITEM_BOX:
				SendNote(3009) ;
				break ;
			// The server has moved the player on to a follow-up quest. The new quest and event
			// data are loaded and the quest list opens, with a back-key entry from the main
			// window.
			case M2C_FinishQuest.RESULT.NEXT_QUEST:
				GData.PlayerParams.LoadQuestData(recvparam.UpdateQuestData) ;
				GData.PlayerParams.LoadBKEvent(recvparam.BKEventData) ;
				MainScreen.self.OpenQuestListWnd() ;
				MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.MAIN_WND, BackKeys.BackBtnType.QUEST_LIST_WND);
				break ;
			// Same data load as NEXT_QUEST, but no window is opened.
			case M2C_FinishQuest.RESULT.NEXT_QUEST_NO_WND:
				GData.PlayerParams.LoadQuestData(recvparam.UpdateQuestData) ;
				GData.PlayerParams.LoadBKEvent(recvparam.BKEventData) ;
				break ;
			}
		}

		public void M2C_UpdateQuestFunc( ProtocolBase protocol )
		{
			M2C_UpdateQuest recvparam = new M2C_UpdateQuest();
			recvparam.Unpack( protocol.Data ) ;
			GData.PlayerParams.LoadQuestData( recvparam.UpdateQuestData ) ;
			// Event data is loaded only when update_type is 1. Other types refresh quest data
			// alone.
			if( recvparam.update_type == 1 )
			{
				GData.PlayerParams.LoadBKEvent( recvparam.BKEventData ) ;
			}
			if( MainScreen.self.m_bUpdateQuestData )
			{
				// The flag is cleared before the event window is updated, so only the first update
				// after it was set triggers UpdateEventWnd.
				MainScreen.self.m_bUpdateQuestData = false ;
				MainScreen.self.UpdateEventWnd() ;
			}
			if( GeneralWnd<QuestWnd>.m_Self != null )
			{
				// While a raid result window is open, only the quest tip is refreshed. Otherwise
				// the quest window moves to its reward state.
				if( GeneralWnd<RaidsResultWnd>.m_Self != null )
				{
					GeneralWnd<QuestWnd>.m_Self.UpdateQuestTip() ;
				}
				else
				{
					GeneralWnd<QuestWnd>.m_Self.ToGetReward() ;
				}
				
			}
		}

		// 최초 퀘스트중 튜토리얼 퀘스트 완료시
		public void IsQuestNewHand()
		{
			// Guide 28 is shown only while the tutorial-end flag is unset. After that, the call
			// does nothing.
			if( !GData.PlayerParams.CheckNewHandFlag( PlayerDBData.NEW_HAND_FLAG._TUTORIAL_END ) )
			{
				NewHandWnd.ShowNewHand( 28 );
			}
		}
		
		// 튜토리얼 퀘스트 전투씬 종료 후에 붙임
		// 튜토리얼 완료후에 레벨업 뉴핸드 띄우기 위함
		private void IsQuestNewHandEndDoLvUpNewHand()
		{
			// Chained after the level-up tip. Before the tutorial ends, the level guide check is
			// deferred until guide 28 finishes through its EndDo callback. Otherwise it runs at
			// once.
			if( !GData.PlayerParams.CheckNewHandFlag( PlayerDBData.NEW_HAND_FLAG._TUTORIAL_END ) )
			{
				NewHandWnd.ShowNewHand( 28, new NewHandWnd.EndDo(CheckLvUpNewHand) );
			}
			else
			{
				CheckLvUpNewHand();
			}
		}
		
		// 레벨업 뉴핸드 체크
		public void CheckLvUpNewHand()
		{
			int nLevel = GData.PlayerParams.m_SelfData.nLevel;
			
			// Only the first unset intro flag in the sequence Lv2, Lv5, ..., Lv50 is examined, so
			// at most one guide is shown per call. Example: at level 12 with the Lv2 flag set and
			// the Lv5 flag unset, the Lv5 branch shows guide 30, and Lv10 is not checked. If the
			// level for the first unset flag has not been reached, nothing is shown. When all
			// flags are set, nothing is shown either.
			if( !GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._Lv2_INTRO) )
			{
				if(nLevel >= 2) // Lv2 돼면 보여줌
				{
					NewHandWnd.ShowNewHand(29);
				}
			}
			else if( !GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._Lv5_INTRO) )
			{
				if(nLevel >= 5)
				{
					NewHandWnd.ShowNewHand(30);
				}
			}
			else if( !GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._Lv10_INTRO) )
			{
				if(nLevel >= 10)
				{
					NewHandWnd.ShowNewHand(31);
				}
			}
			else if( !GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._Lv20_INTRO) )
			{
				if(nLevel >= 20)
				{
					NewHandWnd.ShowNewHand(32);
				}
			}
			else if( !GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._Lv30_INTRO) )
			{
				if(nLevel >= 30)
				{
					NewHandWnd.ShowNewHand(33);
				}
			}
			else if( !GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._Lv40_INTRO) )
			{
				if(nLevel >= 40)
				{
					NewHandWnd.ShowNewHand(34);
				}
			}
			else if( !GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG._Lv50_INTRO) )
			{
				if(nLevel >= 50)
				{
					NewHandWnd.ShowNewHand(35);
				}
			}
		}

		// 레벨업 메세지 띄우기
		public void LvUpShow()
		{
			// Entry point of the level-up chain used as an alert callback after a quest finishes
			// with a level-up.
			LvUpTip.Create( IsQuestNewHandEndDoLvUpNewHand ) ;
		}
		#endregion
		#region INVENTURE

		public void M2C_RemoveAdvantureFunc( ProtocolBase protocol )
		{
			M2C_RemoveAdvanture recvparam = new M2C_RemoveAdvanture();
			recvparam.Unpack( protocol.Data );

			switch( recvparam.GetAndSetResult )
			{
			case M2C_RemoveAdvanture.RESULT.SUCCESS:	// 성공
			{
				// The hero is updated before the slot is removed. cIndex serves both as the key in
				// m_AdvantureDatas and as the index into the window's AdvantureList.
				GData.PlayerParams.UpdateHeroData( new DB_HERO_DATA[] { recvparam.HeroDBData } );
				GData.PlayerParams.m_AdvantureDatas.Remove( recvparam.cIndex );

				// 인벤쳐 윈도우가 켜져있는 경우에만
				if( MainScreen.self.m_AdvantureWnd != null )
				{
					// Clearing the slot's adventure data before SetData makes the slot draw as
					// empty, and the counter is then recounted.
					MainScreen.self.m_AdvantureWnd.AdvantureList[recvparam.cIndex].m_AdvantureDBData = null;
					MainScreen.self.m_AdvantureWnd.AdvantureList[recvparam.cIndex].SetData();
					MainScreen.self.m_AdvantureWnd.UpdateAdvantureNum();
				}
				break;
			}	
			case M2C_RemoveAdvanture.RESULT.NO_EXIST_HERO:	// 영웅 정보가 존재하지 않음
				SendNote(4314) ;	// “존재하지않는 영웅 정보입니다.”
				break;
			case M2C_RemoveAdvanture.RESULT.WRONG_CONDITION:
				SendNote(4321) ;	// 주인이 상주하고 있을 때는 상주 해제를 할 수 없습니다.
				break;
			}
		}
		
		// 완료된 모험에 따른 보상 지급
		public void M2C_FinishAdvantureFunc( ProtocolBase protocol )
		{
			M2C_FinishAdvanture recvparam = new M2C_FinishAdvanture();
			recvparam.Unpack( protocol.Data );

			switch( recvparam.GetAndSetResult )
			{
			case M2C_FinishAdvanture.RESULT.SUCCESS:		// 성공
				{
					// Heroes are updated first, so the slot lookup below reads the refreshed hero
					// entry from m_HeroDatas.
					GData.PlayerParams.UpdateHeroData(recvparam.HeroDatas);
					GData.PlayerParams.SetAccResData( recvparam.accResData ) ;
					GData.PlayerParams.SetPointsData( recvparam.pointsData ) ;
					GData.PlayerParams.LoadItemData( recvparam.UpdateItem ) ;
					GData.PlayerParams.m_ReloadItem = true ;
					ReFreshUIData() ;

					foreach( byte cIdx in recvparam.cIndexs )
					{
						GData.PlayerParams.m_AdvantureDatas.Remove( cIdx ) ;
						
                        if (MainScreen.self.m_AdvantureWnd != null)
                        {
							MainScreen.self.m_AdvantureWnd.AdvantureList[cIdx].m_AdvantureDBData = null;
							// The slot's hero is replaced by the updated entry with the same
							// unique ID, looked up through the slot's current hero.
							MainScreen.self.m_AdvantureWnd.AdvantureList[cIdx].m_HeroDBData = GData.PlayerParams.m_HeroDatas[MainScreen.self.m_AdvantureWnd.AdvantureList[cIdx].m_HeroDBData.lUniqID];
							MainScreen.self.m_AdvantureWnd.AdvantureList[cIdx].SetData();
                        }
					}

					string strResult = string.Empty ;
					string strItemName = string.Empty ;

					foreach( uint item in recvparam.ItemIDs )
					{
						// Each item name is followed by a space. For example, two items named A
						// and B give "A B ".
						strItemName += _GAMEDATA_<uint,_ITEMDATA_>.GetData(item).pName + " ";
					}

					// With a single adventure, the message includes experience, plus items on a
					// new line when there are any. With several adventures, only the item line is
					// used, so several adventures with no items leave strResult empty and no note
					// is shown.
					if(recvparam.cIndexs.Length == 1)
					{
						if(recvparam.ItemIDs.Length != 0)
						{
							strResult = _STRINGDATA_.GetString( 4308 )
							+ string.Format(_STRINGDATA_.GetString( 4309 ), recvparam.pExp ) + "\n" 
							+ string.Format(_STRINGDATA_.GetString( 4310 ), strItemName ) ;
						}
						else
						{
							strResult = _STRINGDATA_.GetString( 4308 )
							+ string.Format(_STRINGDATA_.GetString( 4309 ), recvparam.pExp ) ;
						}
					}
					else
					{
						if(recvparam.ItemIDs.Length != 0)
						{
							strResult = _STRINGDATA_.GetString( 4308 )
							+ string.Format(_STRINGDATA_.GetString( 4310 ), strItemName ) ;
						}
					}
					
					if(strResult != string.Empty)
					{
						SendNote(strResult);
					}

					if(MainScreen.self.m_AdvantureWnd != null)
					{
						MainScreen.self.m_AdvantureWnd.UpdateAdvantureNum();
					}

				}
                break ;
			case M2C_FinishAdvanture.RESULT.NO_DATA:		// 모험 데이터가 등록되지 않았음
				SendNote(4311) ;
				break ;
			case M2C_FinishAdvanture.RESULT.INVALID_DATA:	// 모험 데이터가 검증에 실패했음
				SendNote(4312) ;    // “모험 승인 번호 오류”
				break;
			case M2C_FinishAdvanture.RESULT.NO_ENOUGH_POINT:	// 포인트가 부족합니다.
				// Missing points open the charge prompt instead of a note.
				GoToChargePoint() ;
				break ;
			}
		}
		#endregion
		#region SHOP
		public void M2C_GetDailyGift( ProtocolBase protocol )
		{
			M2C_GetDailyGift recvparam = new M2C_GetDailyGift();
			recvparam.Unpack( protocol.Data );

			GData.PlayerParams.UpdateDailyGift( recvparam );
			// Only raises the static flag. The gift window itself is not opened here.
			MainWnd.m_bShowDailyGiftWnd = true ;
		}
		
		public void M2C_InAppBilling( ProtocolBase protocol )
		{
			M2C_InAppBilling recvparam = new M2C_InAppBilling() ;
			recvparam.Unpack( protocol.Data ) ;

			// A failed billing reply changes nothing.
			if( recvparam.bSuccess )
			{
				Native.AskToConfirm( recvparam.pToken ) ;
                GData.PlayerParams.SetPointsData(recvparam.pointsData);
                GData.PlayerParams.m_SelfData.nAccPoints = recvparam.nAccPoints;
				MainScreen.self.RefreshPlayerInfo() ;
				
				// Removals below act on the dictionary held in m_UnCashData. The remaining values
				// are then handed to UpdateUnCashData.
				Dictionary<string, BuyPointWnd.BuyPointData> UnCashDatas = GData.PlayerParams.m_UnCashData ;
				
				foreach( string token in recvparam.pToken )
				{
                    // The loop variable is copied into a local before the lambda below captures
                    // it.
                    string Temp = token;

					// 구입완료 처리된 내역을 last data에서 제거 후 서버에 동기화 한다.
                    int i = BuyPointWnd.m_Iabs.FindIndex( (BuyPointWnd.InAppBilling iab) =>
                    {
                        // FindIndex returns -1 when no pending purchase has this token, which the
                        // bounds check below skips.
                        return iab.pToken == Temp;
                    } );
                    // 아이템 재구입에 제한이 걸려있는 상품인지 확인
                    if (i >= 0 && i < BuyPointWnd.m_Iabs.Count)
                    {
                        if (_GAMEDATA_<string, _IAB_>.GetData(BuyPointWnd.m_Iabs[i].pProduct).saleMode == _IAB_.SALE_MODE._DAILY)
                        {
							// The shown time is the server time plus 29 days in ticks: 29 × 86,400
							// s × 10,000,000 ticks/s = 25,056,000,000,000 ticks.
							string strBuyMsg = string.Format(_STRINGDATA_.GetString(7711), new DateTime(GData.PlayerParams.GetServerTimeTicks() + 29L * 24 * 60 * 60 * 10000000L).ToString("HH:mm:ss, MM-dd-yyyy"));
                            SendNote(strBuyMsg);
                        }
                        // The pending purchase is removed whether or not it was a daily item.
                        BuyPointWnd.m_Iabs.RemoveAt(i);
                    }

					// 구매완료된 영수증을 대상으로 한 반복문 내에서 UnCashDatas에서 remove를 하고 있으니,
					// foreach 반복에서 out of range exception이 발생하지 않도록 아래와 같이 수정을 함.
					BuyPointWnd.BuyPointData temp = UnCashDatas[Temp];
					if (temp != null)
					{
						UnCashDatas.Remove(Temp);
					}
                }
                
				GData.PlayerParams.UpdateUnCashData( UnCashDatas.Values.ToList() ) ;

				// The flag is stored per login ID, so each account on the device keeps its own
				// value.
				PlayerPrefs.SetString("CheckToUpdatePoint" + GData.PlayerParams.m_SelfData.login_id.ToString(), "false");
				PlayerPrefs.Save();
			}
		}
		#endregion
		#region BATTLE
		public void M2C_GetPvPBattleData( ProtocolBase protocol )
		{
			M2C_GetPvPBattleData recvparam = new M2C_GetPvPBattleData() ;
			recvparam.Unpack( protocol.Data ) ;

			// Buff lists are keyed 0 to 6 in this order: R, G, B, China, India, Japan, Other.
			Dictionary<byte, List<uint>> PvPBattleBuffs = new Dictionary<byte, List<uint>>();
			PvPBattleBuffs.Add(0, recvparam.dRBuff.ToList());
			PvPBattleBuffs.Add(1, recvparam.dGBuff.ToList());
			PvPBattleBuffs.Add(2, recvparam.dBBuff.ToList());
			PvPBattleBuffs.Add(3, recvparam.dChinaBuff.ToList());
			PvPBattleBuffs.Add(4, recvparam.dIndiaBuff.ToList());
			PvPBattleBuffs.Add(5, recvparam.dJapanBuff.ToList());
			PvPBattleBuffs.Add(6, recvparam.dOtherBuff.ToList());
			
			// Stored before the empty-slot count, which reads the newly stored data.
			GData.PlayerParams.m_MyPvPBattleData = recvparam.playerPvPData;
            
			// Counts hero slots that are null or have unique ID 0.
			int count = 0;
			foreach(DB_HERO_DATA hero in GData.PlayerParams.m_MyPvPBattleData.cHeroDatas)
			{
				if(hero == null || hero.lUniqID == 0)
				{
					count++;
				}
			}

			// Defenders are shown only when the result is 0, the team is not made of four empty
			// slots, and the array is non-empty. In every other case the team editor opens.
			// Example: four empty slots give count 4, so the editor opens.
			if( recvparam.result == (byte)0 && count != 4 && GData.PlayerParams.m_MyPvPBattleData.cHeroDatas.Length != 0)
			{
				GData.PlayerParams.m_PvPBattleDefenders = recvparam.defenderPvPDatas;
				if( GeneralWnd<PvPWnd>.m_Self != null )
				{
					GeneralWnd<PvPWnd>.m_Self.SetDefenders(recvparam.playerPvPData, PvPBattleBuffs, recvparam.lChangeBuffTime);
					
					// 최초 아레나에 도포했을 시
					if( NewHandWnd.m_Self != null
						&& NewHandWnd.m_Self.m_Group[NewHandWnd.m_Self.m_uPlayIndex].uGroup == 43)							// “첫상호작용확인 : 43”
					{
						GeneralWnd<PvPWnd>.m_Self.GoPvPEditWnd(true) ;
					}
				}
			}
			else
			{
				if( GeneralWnd<PvPWnd>.m_Self != null )
				{
					GeneralWnd<PvPWnd>.m_Self.GoPvPEditWnd(true);
				}
			}
			// Reward notice runs whenever PvPWnd is open, whatever the result.
			if( GeneralWnd<PvPWnd>.m_Self != null )
			{
				GeneralWnd<PvPWnd>.m_Self.GetRewardNotice() ;
			}
		}
		
		public void M2C_SetPvPTeam( ProtocolBase protocol )
		{
			M2C_SetPvPTeam recvparam = new M2C_SetPvPTeam() ;
			recvparam.Unpack( protocol.Data ) ;
			
			if( recvparam.result == (byte)0 )
			{
				// Defenders are stored even when PvPWnd is closed.
				GData.PlayerParams.m_PvPBattleDefenders = recvparam.defenderPvPDatas ;
				if( GeneralWnd<PvPWnd>.m_Self != null )
				{
					int count = 0;
					// The count reads m_MyPvPBattleData stored by an earlier reply, not this
					// reply's playerPvPData.
					foreach(DB_HERO_DATA hero in GData.PlayerParams.m_MyPvPBattleData.cHeroDatas)
					{
						if(hero == null || hero.lUniqID == 0)
						{
							count++;
						}
					}
					
					// With all four slots empty, defenders are not set. Note 8225 is shown and the
					// map opens.
					if(count == 4)
					{
						SendNote( 8225 );
						MainScreen.self.OpenMapWnd();
						return;
					}
					GeneralWnd<PvPWnd>.m_Self.SetDefenders(recvparam.playerPvPData);
				}
			}	
		}

		public void M2C_BuyPvPBattleCount( ProtocolBase protocol )
        {
            M2C_BuyPvPBattleCount recvparam = new M2C_BuyPvPBattleCount();
            recvparam.Unpack( protocol.Data );

			// 0 means success, 1 to 3 show their own notes, 4 opens the charge prompt, and other
			// values do nothing.
			switch( recvparam.result )
			{
            case 0:
			{
					// Battle data is replaced before resources are applied and the UI refreshed,
					// so BuyBattleCount sees both.
					GData.PlayerParams.m_MyPvPBattleData = recvparam.playerPvPData;

					GData.PlayerParams.SetAccResData( recvparam.aAccResData ) ;
					ReFreshUIData() ;

					if( GeneralWnd<PvPWnd>.m_Self != null )
					{
						GeneralWnd<PvPWnd>.m_Self.BuyBattleCount();
					}
					SendNote( 8234 );
			}
                break;
            case 1:
            {
                   SendNote(8235);
            }
                break;

            case 2:
            {
                    SendNote(8236);
            }
                break;

            case 3:
            {
                    SendNote(8237);
            }
                break;
            case 4:
			{
					GoToChargePoint() ;
			}
                break;
            default:
            break;
            }
        }

		public void M2C_GetTrainingHero( M2C_GetTrainingHero recvparam )
		{
			// Only result 1 is treated as failure. Any other value continues and expects four
			// heroes in cHeroDatas.
			if( recvparam.cResult == (byte)1 )
			{
				SendNote( 5323 ) ;
				return ;
			}
			
			long[] arLHeroUniqID = new long[4] ;
			// The IDs go out in the order 0, 2, 1, 3, so hero slots 1 and 2 are swapped when
			// passed to the party alert.
			arLHeroUniqID[0] = recvparam.myTrainingHero.cHeroDatas[0].lUniqID ;
			arLHeroUniqID[1] = recvparam.myTrainingHero.cHeroDatas[2].lUniqID ;
			arLHeroUniqID[2] = recvparam.myTrainingHero.cHeroDatas[1].lUniqID ;
			arLHeroUniqID[3] = recvparam.myTrainingHero.cHeroDatas[3].lUniqID ;
			
			// The alert is parented to the open FriendDataTip.
			AlertPartyWnd.Create( GeneralWnd<FriendDataTip>.m_Self.transform, new Vector3(0, 0, -300), arLHeroUniqID, AlertPartyWnd.EDIT_PARTY_TYPE.ARENA, 0 ) ;
		}
		
		public void M2C_StartTrainingBattle( M2C_StartTrainingBattle recvparam )
		{
			// Results 1 and 2 show notes. Any other value starts the battle.
			if( recvparam.cResult == (byte)1 )
			{
				SendNote( 5323 ) ;
				return ;
			}
			if( recvparam.cResult == (byte)2 )
			{
				SendNote( 5280 ) ;
				return ;
			}
			
			List<CHero> aCHeroAlly = new List<CHero>() ;
			List<CHero> aCHeroEnemy = new List<CHero>() ;
			
			// Builds four heroes per side. Each hero gets its own side's tech bonus, its slot
			// index i, and the team index for false (ally) or true (enemy).
			for( int i = 0 ; i < 4 ; i++ )
			{
				CHero cHeroAlly = new CHero( recvparam.aTrainingBattle.myTrainingHero.cHeroDatas[i], _WORKSHOPDATA_.GetTechBonus( recvparam.aTrainingBattle.uMyTechDataIDs ), i, BattleCalc.TeamIndex( false ) ) ;
				aCHeroAlly.Add( cHeroAlly ) ;
				CHero cHeroEnemy = new CHero( recvparam.aTrainingBattle.EnemyTrainingHero.cHeroDatas[i], _WORKSHOPDATA_.GetTechBonus( recvparam.aTrainingBattle.uEnemyTechDataIDs ), i, BattleCalc.TeamIndex( true ) ) ;
				aCHeroEnemy.Add( cHeroEnemy ) ;
			}
			
			// The server seed goes to the battle window with both teams.
			MainScreen.self.BeforeOpenTrainingBattleWnd( aCHeroAlly.ToArray(), aCHeroEnemy.ToArray(), recvparam.aTrainingBattle.nSeed ) ;
		}
		
		public void M2C_TrainingVerifyBattleFunc( M2C_TrainingVerifyBattle recvparam )
		{
			// Only result 1 stops here. Otherwise the battle ends with the server's win flag.
			if( recvparam.cResult == (byte)1 )
			{
				SendNote( 5323 ) ;
				return ;
			}
			
			if( MainScreen.self != null && MainScreen.self.m_BattleWnd != null )
				MainScreen.self.m_BattleWnd.BattleFinish( recvparam.bWin, 0 ) ;

		}
		#endregion
	}
}
