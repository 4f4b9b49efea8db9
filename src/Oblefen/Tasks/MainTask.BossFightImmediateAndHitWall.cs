/*
 * Handles server replies for the boss fight, the Immediate event, the challenge mode and the
 * hit-wall event as part of MainTask. Some handlers get an already-unpacked message; the others
 * unpack ProtocolBase.Data into a fresh message object. Each then branches on a result code.
 * Success writes the returned data into GData.PlayerParams and then opens or refreshes windows
 * through MainScreen.self or the GeneralWnd<T>.m_Self instances. Other codes show a string-id note
 * through SendNote, and codes a handler does not list do nothing. Several success paths call
 * LoadItemData and then raise m_ReloadItem, and the battle-start handlers turn up to four hero
 * slots into CHero objects before opening a battle window.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Collections;

using myQueue = System.Collections.Generic.Queue<string>;
using UnityEngine;
using TELRELIN.Network;
using System.Collections.Generic;

using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;

using FY.Tasks.Base;
using FY;
using FY.Battle;


namespace Oblefen.Tasks
{
    public partial class MainTask : Task
    {
			/// <summary>
			/// Codes 0 and 3 both store the schedule and fight data and open the boss window. Only
			/// code 0 also stores guild and friend support data. The checks are separate ifs, but
			/// only one can match because they all test the same value. Code 2 and any other
			/// unlisted code change nothing.
			/// </summary>
			public void M2C_GetBossFightDataFunc(M2C_GetBossFightData recvparam)
			{
			
				//取回BOSS时刻表成功
				if(recvparam.cResult == 0)
				{
					GData.PlayerParams.m_DBBossSchedule = recvparam.aBossScheduleData;
					
					GData.PlayerParams.m_DBBossFightData = recvparam.aBossFightData;
					
					GData.PlayerParams.m_BossGuildSupportData = recvparam.aGuildSupportData;
					
				
					// Friend support data is overwritten only when the server sends it. A null
					// reply keeps whatever an earlier reply stored.
					if(recvparam.FriendBossData != null)
					{
						GData.PlayerParams.m_BossFriendSupportData = recvparam.FriendBossData;//好友支援信息
					}
				
					// Rank and champion values go straight to the window and are not kept in
					// PlayerParams.
					MainScreen.self.OpenBossFightWnd(recvparam.iMyRank, recvparam.iGuildRank, recvparam.cChampionData, recvparam.cChampionTalk);
				}
				//返回活动尚未开启提示
				if(recvparam.cResult == 1)
				{
					SendNote(4312, null);
				}
				//数据错误 重新刷新一下
				if(recvparam.cResult == 3)
				{
					// The code-3 path refreshes only the schedule and fight data. Guild and friend
					// support data stay as the last code-0 reply left them.
					GData.PlayerParams.m_DBBossSchedule = recvparam.aBossScheduleData;
					
					GData.PlayerParams.m_DBBossFightData = recvparam.aBossFightData;
					
					MainScreen.self.OpenBossFightWnd(recvparam.iMyRank, recvparam.iGuildRank, recvparam.cChampionData, recvparam.cChampionTalk);
					
				}
				//已经发过好友支援讯息了
				if(recvparam.cResult == 4)
				{
					SendNote(9043, null);
				}
			}
			//取消攻打BOSS时求援
			public void M2C_BossFightSendFriendHelpFunc(ProtocolBase protocol)
			{
				// Only result 0 is acted on; every other code returns without a note or a state
				// change.
				M2C_BossFightSendFriendHelp recvparam = new M2C_BossFightSendFriendHelp();
				recvparam.Unpack(protocol.Data);
				
				if(recvparam.cResult == 0)
				{
					GData.PlayerParams.m_DBBossFightData = recvparam.bossdata;
					
					// The report window may not exist when this reply arrives, so its button
					// background is refreshed only if it is present.
					if(MainScreen.self.m_BattleWnd.m_BattleReportWnd != null)
					{
						MainScreen.self.m_BattleWnd.m_BattleReportWnd.SetBtnBg();
					}	
					SendNote(9350, null);
				}
				
			}
			//参加BOSS时求援
			public void M2C_BossFightForHelpFunc(ProtocolBase protocol)
			{
				// Codes 0 to 3 form one else-if chain. Only code 0 replaces the stored fight data;
				// codes 1 to 3 just show a note.
				M2C_BossFightForHelp recvparam = new M2C_BossFightForHelp();
				recvparam.Unpack(protocol.Data);
				
				if(recvparam.cResult == 0)
				{
					GData.PlayerParams.m_DBBossFightData = recvparam.BossData;
					
					if(MainScreen.self.m_BattleWnd.m_BattleReportWnd != null)
					{
						MainScreen.self.m_BattleWnd.m_BattleReportWnd.SetBtnBg();
					}	
					SendNote(9322, null);
				}
				
				else if(recvparam.cResult == 1)//支援无效
				{
					SendNote(9337, null);
				}
				
				else if(recvparam.cResult == 2)//次数使用完毕
				{
					SendNote(9323, null);
				}
				
				else if(recvparam.cResult == 3)//已投票
				{
					SendNote(9356, null);
				}
				
			}
			//某好友对你的BOSS战求援的详细信息发给你
			public void M2C_BossFightForFriendHelpFunc(ProtocolBase protocol)
			{
				// On code 0 the friend window is created from its prefab path and parented under
				// MainScreen. It is then placed at z -600 and activated, and only after that is it
				// filled through Init with the friend data.
				M2C_BossFightForFriendHelp recvparam = new M2C_BossFightForFriendHelp();
				recvparam.Unpack(protocol.Data);
				
				if(recvparam.cResult == 0)
				{
					GeneralWnd<BossFriendWnd>.Create("BossFriendWnd","ResGUI/BossFightWnd/");
	                GeneralWnd<BossFriendWnd>.m_Self.transform.parent = MainScreen.self.transform;
					GeneralWnd<BossFriendWnd>.m_Self.transform.localPosition = new Vector3(0.0f,0.0f,-600.0f);
					NGUITools.SetActive(GeneralWnd<BossFriendWnd>.m_Self.gameObject, true);
					GeneralWnd<BossFriendWnd>.m_Self.Init(recvparam.FriendData);
					
					// The battle report window is hidden while the friend window is shown. The
					// friend window is then registered with the back-key handler as
					// BOSS_FRIEND_WND.
					MainScreen.self.m_BattleWnd.m_BattleReportWnd.gameObject.SetActive(false);
					MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.NULL, BackKeys.BackBtnType.BOSS_FRIEND_WND);					
				}
				
				else if(recvparam.cResult == 2)//BOSS战时间已过
				{
					// Code 2 is checked before code 1; the order has no effect because the codes
					// are exclusive.
					SendNote(5323, null);
				}
				
				else if(recvparam.cResult == 1)//活动未开启
				{
					SendNote(9351, null);
				}
			}
			//取回活动时刻表成功
			public void M2C_GetImmediateDataFunc(M2C_GetImmediateData recvparam)
			{
			
				//取回抢滩登陆时刻表成功
				if(recvparam.cResult == 0)
				{
					GData.PlayerParams.m_ImmediateSchedule = recvparam.aImmediateScheduleData;
					
					GData.PlayerParams.m_ImmediateData = recvparam.aImmediateData;
				
					// cResult is passed on, so the window receives 0 here and 3 from the refresh
					// path below. The picture id is read from the schedule just received.
					MainScreen.self.OpenImmediateWnd(recvparam.cResult,recvparam.cChampionData, recvparam.cChampionTalk, recvparam.lEndTime, recvparam.iMyRank,recvparam.aImmediateScheduleData.iPicID);
					
				}
				//返回活动尚未开启提示
				if(recvparam.cResult == 1)
				{
					SendNote(4312, null);
				}
				//数据错误 重新刷新一下
				if(recvparam.cResult == 3)
				{
					GData.PlayerParams.m_ImmediateSchedule = recvparam.aImmediateScheduleData;
					
					GData.PlayerParams.m_ImmediateData = recvparam.aImmediateData;
					
					MainScreen.self.OpenImmediateWnd(recvparam.cResult,recvparam.cChampionData, recvparam.cChampionTalk, recvparam.lEndTime, recvparam.iMyRank, recvparam.aImmediateScheduleData.iPicID);
					
				}
				//已经发过好友支援讯息了
				if(recvparam.cResult == 4)
				{
					SendNote(9043, null);
				}
				
			}
			/// <summary>
			/// On code 0 the reply updates the Immediate data, reloads the full item list and
			/// raises m_ReloadItem. It then refreshes the time label and bonus window only if
			/// ImmediateWnd is open. Codes 1 to 4 each map to one note.
			/// </summary>
			public void M2C_GetImmediateDailyRankDataFunc(M2C_GetImmediateDailyRankData recvparam)
			{
				if(recvparam.cResult == 0)
				{
					GData.PlayerParams.m_ImmediateData = recvparam.aImmediateData;
					
					GData.PlayerParams.LoadItemData(recvparam.aAllItems);
					
					// The flag is set after LoadItemData, so whatever reads it sees the item list
					// already replaced.
					GData.PlayerParams.m_ReloadItem = true;
					
					if(GeneralWnd<ImmediateWnd>.m_Self != null)
					{
						GeneralWnd<ImmediateWnd>.m_Self.ResetTimeLabel();
						// uSPItemID tells the bonus window which item changed.
						GeneralWnd<ImmediateWnd>.m_Self.ReSetChangeBonusTypeWnd(recvparam.uSPItemID);
						
					}
				}
				
				if(recvparam.cResult == 1) //不存在排行榜信息
				{
					SendNote(4312, null);
				}
				
				if(recvparam.cResult == 2)//奢侈品数量不足
				{
					SendNote(10421, null);
				}
				
				if(recvparam.cResult == 3)//战斗技能数量超过上限
				{
					SendNote(10436, null);
				}
				
				if(recvparam.cResult == 4)//活动尚未开启
				{
					SendNote(9043, null);
				}
				
			}
			//登陆排名奖励
			public void M2C_GetImmediatePlaceRewardFunc( M2C_GetImmediatePlaceReward recvparam)
			{
			    // This message reports through bResult rather than cResult. Code 0 follows the
			    // same store-then-refresh order as the daily rank handler.
			    if(recvparam.bResult == 0)
				{
					GData.PlayerParams.m_ImmediateData = recvparam.aImmediateData;
					
					GData.PlayerParams.LoadItemData(recvparam.aAllItems);
					
					GData.PlayerParams.m_ReloadItem = true;
					
					if(GeneralWnd<ImmediateWnd>.m_Self != null)
					{
						// The window gets both the personal reward item id and the freshly stored
						// Immediate data.
						GeneralWnd<ImmediateWnd>.m_Self.ReSetClearRankRewardWnd(recvparam.personitemID,recvparam.aImmediateData);
					}
				}
				
				if(recvparam.bResult == 1) //背包空间不足
				{
					SendNote(9045, null);
				}
				
				if(recvparam.bResult == 2)//活动结束
				{
					SendNote(5323, null);
				}
				
				if(recvparam.bResult == 3)//无排名奖励
				{
					SendNote(9046, null);
				}
				
				if(recvparam.bResult == 4)//数据错误
				{
					SendNote(8925, null);
				}
			}
			//参与每日任务
			public void M2C_GetImmediateDailyQuestRewardFunc(M2C_GetImmediateDailyQuestReward recvparam)
			{
				// Code 0 stores the data and items. The confirmation alert appears only while
				// ImmediateWnd is open, so a closed window means no alert.
				if(recvparam.cResult == 0)
				{
					GData.PlayerParams.m_ImmediateData = recvparam.aImmediateData;
					
					GData.PlayerParams.LoadItemData(recvparam.aAllItems);
					
					GData.PlayerParams.m_ReloadItem = true;
					
					if(GeneralWnd<ImmediateWnd>.m_Self != null)
					{
						GeneralWnd<ImmediateWnd>.m_Self.ResetImmediateData();
					
						// The alert text is string 10439 with the name of the item uItemID, looked
						// up in the item table. The alert sits at z -1300 under the main panel.
						AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0.0f ,0.0f ,-1300.0f), string.Format(_STRINGDATA_.GetString(10439),_GAMEDATA_<uint, _ITEMDATA_>.GetData(recvparam.uItemID).pName));
					}
				}
				
				
				// The unmatched checks run in the order 1, 3, 2, 4, 5; the order does not matter
				// because the codes are exclusive.
				if(recvparam.cResult == 1) //不存在登陆信息
				{
					SendNote(4312, null);
				}
				
				if(recvparam.cResult == 3)//已经参与过每日任务
				{
					SendNote(10438, null);
				}
				
				if(recvparam.cResult == 2)//活动过期
				{
					SendNote(10437, null);
				}
				
				if(recvparam.cResult == 4)//战斗技能数量超过上限
				{
					SendNote(10436, null);
				}
				
				if(recvparam.cResult == 5)//活动尚未开启
				{
					SendNote(9043, null);
				}
			}
		//第一次开始打井战
		public void M2C_HitWallCreateBattleFunc(ProtocolBase protocol)
		{
			M2C_HitWallCreateBattle recvparam = new M2C_HitWallCreateBattle();
			recvparam.Unpack(protocol.Data);	
			
			if(recvparam.cResult == 1)	//活动尚未开启
			{				
				SendNote(9336, null);
			}
			else if(recvparam.cResult == 2)	//井字战斗次数不足
			{			
				SendNote(5323, null);
			}
			else if(recvparam.cResult == 3)	//技能武器买光
			{
				SendNote(9043, null);
			}
			else if(recvparam.cResult == 0)//开始战斗
			{
				// The team comes from exactly four fixed slots, 0 to 3, so cPlayerHeros must have
				// at least four entries. A slot whose lUniqID is 0 is empty and skipped.
				List<CHero> lBattleHeros = new List<CHero>();
				
				// Battle Heros Data
				if( recvparam.pBattle.cPlayerHeros[0].lUniqID != 0 )
				{
					// The slot index is passed as the hero position and is not compacted. With
					// only slots 0 and 2 filled, two heroes are built with positions 0 and 2. The
					// tech bonus is recomputed from the same uPlayerTechDataIDs for every hero.
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[0]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 0, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
						
				if( recvparam.pBattle.cPlayerHeros[1].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[1]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 1, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}

				if( recvparam.pBattle.cPlayerHeros[2].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[2]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 2, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
						
				if( recvparam.pBattle.cPlayerHeros[3].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[3],
						_WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 3, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
				
				// The map id, random seed, tech ids and wall-hit data come from the same battle
				// block as the heroes.
				MainScreen.self.BeforeOpenHitWallBattleWnd(lBattleHeros.ToArray(), recvparam.pBattle.uMapID, recvparam.pBattle.nSeed, recvparam.pBattle.uPlayerTechDataIDs, recvparam.pBattle.aWallHitData);
			}
			else if(recvparam.cResult == 4)//开AP的情况
			{	
				// 打完刷新+购买AP按钮
				if(GeneralWnd<HitWallWnd>.m_Self != null)
				{
					// Calls the AP button handler as if the button were pressed, passing null as
					// the sender, and only when HitWallWnd is open.
					GeneralWnd<HitWallWnd>.m_Self.OnGetAPBtn(null);
				}
			}
		}
		//开始挑战战斗
		public void M2C_ChallengeCreateBattleFunc(M2C_ChallengeCreateBattle recvparam)
		{
			if(recvparam.cResult == 0)
			{				
				List<CHero> lBattleHeros = new List<CHero>();
				
				// Battle Heros Data
				if( recvparam.pBattle.cPlayerHeros[0].lUniqID != 0 )
				{
					// The same four-slot rule applies: a zero lUniqID skips the slot, and the slot
					// number is kept as the position.
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[0]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 0, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
						
				if( recvparam.pBattle.cPlayerHeros[1].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[1]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 1, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}

				if( recvparam.pBattle.cPlayerHeros[2].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[2]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 2, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
						
				if( recvparam.pBattle.cPlayerHeros[3].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[3],
						_WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 3, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
				
				// Unlike the hit-wall battle, no map id is passed; the map comes from
				// aChallengeMapData.
				MainScreen.self.BeforeOpenChallengeBattleWnd(lBattleHeros.ToArray(),recvparam.pBattle.nSeed, recvparam.pBattle.uPlayerTechDataIDs, recvparam.pBattle.aChallengeMapData);
				
				
			}
			//已通关
			if(recvparam.cResult == 4)
			{
				SendNote(10628, null);
			}
			//未解锁（未通关上一关）
			if(recvparam.cResult ==  3)
			{
				SendNote(10629, null);
			}
			//活动未开启
			if(recvparam.cResult ==  5)
			{
				SendNote(5323, null);
			}
			//挑战次数不足
			if(recvparam.cResult == 6)
			{
				SendNote(10627, null);
			}
			//体力值不足
			if(recvparam.cResult == 2)
			{
				SendNote(10626, null);
			}
			//英雄武器不足
			if(recvparam.cResult == 1)
			{
				SendNote(10625, null);
			}
			//活动尚未开启
			if(recvparam.cResult == 7)
			{
				SendNote(5323, null);
			}
		}
		//打井战返回数据或者开始打井战
		public void M2C_GetHitWallDataFunc(M2C_GetHitWallData recvparam)
		{
		
			//取回活动时刻表成功
			if(recvparam.cResult == 0)
			{
				GData.PlayerParams.m_HitWallSchedule = recvparam.aHitWallScheduleData;
				
				GData.PlayerParams.m_HitWallData = recvparam.aHitWallData;
			
				MainScreen.self.OpenHitWallWnd(recvparam.cResult, recvparam.cChampionData, recvparam.cChampionTalk, recvparam.lEndTime, recvparam.iMyRank, recvparam.aHitWallScheduleData.iPicID, recvparam.iReward);
				
			}
			//返回活动尚未开启提示
			if(recvparam.cResult == 1)
			{
				SendNote(4312, null);
			}
			//数据错误 重新刷新一下
			if(recvparam.cResult == 3)
			{
				GData.PlayerParams.m_HitWallSchedule = recvparam.aHitWallScheduleData;
				
				GData.PlayerParams.m_HitWallData = recvparam.aHitWallData;
				
				// The code-3 refresh passes 0 as the reward instead of the received iReward.
				MainScreen.self.OpenHitWallWnd(recvparam.cResult, recvparam.cChampionData, recvparam.cChampionTalk, recvparam.lEndTime, recvparam.iMyRank, recvparam.aHitWallScheduleData.iPicID,0);
				
			}
			//活动尚未开启
			if(recvparam.cResult == 4)
			{
				SendNote(9043, null);
			}
		}
		//购买AP的数据
		public void M2C_BuyHitWallAPFunc(ProtocolBase protocol)
		{
			M2C_BuyHitWallAP recvparam = new M2C_BuyHitWallAP();
			recvparam.Unpack(protocol.Data);
			// Case 0 stores hit-wall data, items and points. It then resets HitWallWnd if open,
			// refreshes the general UI and confirms with note 9014. Cases 1 to 4 show notes, and
			// other values do nothing.
			switch(recvparam.bResult)
			{
				case 0://购买成功
					GData.PlayerParams.m_HitWallData = recvparam.cHitWallData;
					GData.PlayerParams.LoadItemData(recvparam.aAllItems);
					GData.PlayerParams.m_ReloadItem = true; //重新刷新主界面
					// Points come in as a separate block through SetPointsData, not as part of the
					// hit-wall data.
					GData.PlayerParams.SetPointsData(recvparam.cPointsData);
					
					if(GeneralWnd<HitWallWnd>.m_Self != null)
					{
						GeneralWnd<HitWallWnd>.m_Self.Reset();
					}
					
					ReFreshUIData();
					
					SendNote(9014, null);
					break;
				case 1://已经买过
					SendNote(5323, null);
					break;
				case 2://dp不足
					SendNote(8902, null);
					break;
				case 3://ap已经是满的
					SendNote(9023, null);
					break;
				case 4:
					SendNote(1216, null);
					break;
				default:
					break;
			}
		}
		//升级/购买加成-金币，dp
		public void M2C_GetChallengeAccItemFunc(ProtocolBase protocol)
		{
			M2C_GetChallengeAccItem recvparam = new M2C_GetChallengeAccItem();
			recvparam.Unpack(protocol.Data);
			// Case 0 merges the challenge data through UpdateChallengeData rather than assigning a
			// field directly. It then reloads items and refreshes ChallengeWnd if open.
			switch(recvparam.cResult)
			{
				case 0:		
					GData.PlayerParams.UpdateChallengeData(recvparam.aChallengeData );
					GData.PlayerParams.LoadItemData(recvparam.aAllItems);
					GData.PlayerParams.m_ReloadItem = true; //重新刷新主界面
					
					if(GeneralWnd<ChallengeWnd>.m_Self != null)
					{
						GeneralWnd<ChallengeWnd>.m_Self.ReSetChangeBonusTypeWnd(recvparam.uItemID, recvparam.aChallengeData);
					}	
					break;
				case 1:
					SendNote(8923, null);
					// Code 1 shows its note and then sends the player back to the map window.
					MainScreen.self.OpenMapWnd(null); 
					break;
				case 2:
					SendNote(5323, null);
					break;
				case 3:
					SendNote(8924, null);
					break;
				case 4:
					SendNote(8925, null);
					break;
				default:
					break;
			}
		}
		//一键升级
		public void M2C_GetChallengeAllItemFunc(ProtocolBase protocol)
		{
			M2C_GetChallengeAllItem recvparam = new M2C_GetChallengeAllItem();
			recvparam.Unpack(protocol.Data);
			// The codes, notes and steps match the single-item challenge handler above; only the
			// message type differs.
			switch(recvparam.cResult)
			{
				case 0:		
					GData.PlayerParams.UpdateChallengeData(recvparam.aChallengeData );
					GData.PlayerParams.LoadItemData(recvparam.aAllItems);
					GData.PlayerParams.m_ReloadItem = true; //重新刷新主界面
					
					if(GeneralWnd<ChallengeWnd>.m_Self != null)
					{
						GeneralWnd<ChallengeWnd>.m_Self.ReSetChangeBonusTypeWnd(recvparam.uItemID, recvparam.aChallengeData);
					}	
					break;
				case 1:
					SendNote(8923, null);
					MainScreen.self.OpenMapWnd(null); 
					break;
				case 2:
					SendNote(5323, null);
					break;
				case 3:
					SendNote(8924, null);
					break;
				case 4:
					SendNote(8925, null);
					break;
				default:
					break;
			}
		}
		//升级/购买加成-金币，dp
		public void M2C_GetHitWallAccItemFunc(ProtocolBase protocol)
		{
			M2C_GetHitWallAccItem recvparam = new M2C_GetHitWallAccItem();
			recvparam.Unpack(protocol.Data);
			// Hit-wall counterpart of the challenge item handler. Code 0 assigns m_HitWallData
			// directly, and the bonus window is refreshed with just the item id.
			switch(recvparam.cResult)
			{
				case 0:		
					GData.PlayerParams.m_HitWallData = recvparam.aHitWallData;
					GData.PlayerParams.LoadItemData(recvparam.aAllItems);
					GData.PlayerParams.m_ReloadItem = true; //重新刷新主界面
					
					if(GeneralWnd<HitWallWnd>.m_Self != null)
					{
						GeneralWnd<HitWallWnd>.m_Self.ReSetChangeBonusTypeWnd(recvparam.itemID);
					}	
					break;
				case 1:
					SendNote(8923, null);
					MainScreen.self.OpenMapWnd(null); 
					break;
				case 2:
					SendNote(5323, null);
					break;
				case 3:
					SendNote(8924, null);
					break;
				case 4:
					SendNote(8925, null);
					break;
				default:
					break;
			}
		}
		//DP重置技能
		public void M2C_HitWallResetSkillFunc(ProtocolBase protocol)
		{
			M2C_HitWallResetSkill recvparam = new M2C_HitWallResetSkill();
			recvparam.Unpack(protocol.Data);
			
			// On code 0 the new data is stored first, because SkillAssignWnd.Init below reads it
			// back from GData.PlayerParams rather than from the reply.
			if(recvparam.cResult == 0)
			{
				GData.PlayerParams.m_HitWallData = recvparam.aHitWalldata ;
				
				if(GeneralWnd<HitWallWnd>.m_Self != null)
				{
					GeneralWnd<HitWallWnd>.m_Self.Reset();
				}
				
				if(GeneralWnd<SkillAssignWnd>.m_Self != null)
				{
					// The third argument is fixed at 1 here, while the upgrade handler passes the
					// type from the reply.
					GeneralWnd<SkillAssignWnd>.m_Self.Init(GData.PlayerParams.m_HitWallData, GData.PlayerParams.m_HitWallSchedule, 1);
				}
				
				SendNote(10166, null);
			}
			else if(recvparam.cResult == 1)
			{
				SendNote(10162, null);
			}
			else if(recvparam.cResult == 2)
			{
				SendNote(10163, null);
			}
			else if(recvparam.cResult == 3)
			{
				SendNote(5323, null); //活动尚未开启
			}
			else if(recvparam.cResult == 4)
			{
				SendNote(9043, null);
			}
		}
		//DP加强技能
		public void M2C_HitWallUpgradeSkillFunc(ProtocolBase protocol)
		{
			M2C_HitWallUpgradeSkill recvparam = new M2C_HitWallUpgradeSkill();
			recvparam.Unpack(protocol.Data);
			
			// Same order as the reset handler: store, reset HitWallWnd, then re-init
			// SkillAssignWnd from the stored data.
			if(recvparam.cResult == 0)
			{
				GData.PlayerParams.m_HitWallData = recvparam.aHitWalldata ;
				
				if(GeneralWnd<HitWallWnd>.m_Self != null)
				{
					GeneralWnd<HitWallWnd>.m_Self.Reset();
				}
				
				if(GeneralWnd<SkillAssignWnd>.m_Self != null)
				{
					// bType from the reply is passed on as the third argument.
					GeneralWnd<SkillAssignWnd>.m_Self.Init(GData.PlayerParams.m_HitWallData, GData.PlayerParams.m_HitWallSchedule, recvparam.bType );
				}
				
				SendNote(10167, null);
			}
			else if(recvparam.cResult == 1)
			{
				SendNote(10164, null);
			}
			else if(recvparam.cResult == 2)
			{
				SendNote(10165, null);
			}
			else if(recvparam.cResult == 3)
			{
				SendNote(5323, null); //活动尚未开启
			}
			else if(recvparam.cResult == 4)
			{
				SendNote(9043, null);
			}
		}
		public void M2C_HitWallBuySkillPointFunc(ProtocolBase protocol)
		{
			M2C_HitWallBuySkillPoint recvparam = new M2C_HitWallBuySkillPoint();
			recvparam.Unpack(protocol.Data);
			
			// Code 0 stores the hit-wall data and points and refreshes the general UI. It then
			// updates any open skill windows and always ends with an alert, whether or not those
			// windows are open.
			if(recvparam.cResult == 0)
			{
				GData.PlayerParams.m_HitWallData = recvparam.aHitWalldata ;
				
				GData.PlayerParams.SetPointsData(recvparam.pointData);
				ReFreshUIData();
				if(GeneralWnd<HitWallWnd>.m_Self != null)
				{
					GeneralWnd<HitWallWnd>.m_Self.Reset();
				}
				
				if(GeneralWnd<SkillAssignWnd>.m_Self != null)
				{
					GeneralWnd<SkillAssignWnd>.m_Self.Init(GData.PlayerParams.m_HitWallData, GData.PlayerParams.m_HitWallSchedule, 1);
					// m_BuySkillWnd is a GameObject; the purchase sub-window is closed only when
					// it is currently active.
					if(GeneralWnd<SkillAssignWnd>.m_Self.m_BuySkillWnd.activeSelf)
					{
						GeneralWnd<SkillAssignWnd>.m_Self.CloseBuySkillWnd(null);
					}
				}
				// The alert text is string 10169 with the number of skill points bought.
				string szContent = string.Format(_STRINGDATA_.GetString(10169),recvparam.skillnum);
				
				AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0.0f ,0.0f ,GData.DEPTH_POPUP3), szContent);
			}
			else if(recvparam.cResult == 1)
			{
				SendNote(1216, null);
			}			
			else if(recvparam.cResult == 2)
			{
				SendNote(10168, null);
			}
			else if(recvparam.cResult == 3)
			{
				SendNote(5323, null);
			}
			else if(recvparam.cResult == 4)
			{
				SendNote(9043, null);
			}
		}
		//领取排名奖励
		public void M2C_GetHitWallRankRewardFunc(ProtocolBase protocol)
		{
			M2C_GetHitWallRankReward recvparam = new M2C_GetHitWallRankReward();
			recvparam.Unpack(protocol.Data);
			
			// Case 0 stores data, reloads items and refreshes the reward window if open. Here code
			// 3 shows note 8925 and code 4 shows note 9046, the reverse of the Immediate
			// place-reward handler.
			switch(recvparam.bResult)
			{
				case 0:
					GData.PlayerParams.m_HitWallData = recvparam.aHitWallData;
					GData.PlayerParams.LoadItemData(recvparam.aAllItems);
					GData.PlayerParams.m_ReloadItem = true; //重新刷新主界面
					if(GeneralWnd<HitWallWnd>.m_Self != null)
					{
						GeneralWnd<HitWallWnd>.m_Self.ReSetClearRankRewardWnd(recvparam.personitemID);
					}
					break;
				case 1:
					SendNote(9045, null);
					break;
				case 2:
					SendNote(5323, null);
					break;
				case 4:
					SendNote(9046, null);
					break;
				case 3:
					SendNote(8925, null);
					break;
				default:
					break;
			}
		}
		//第二次以上开始打井战
		public void M2C_HitWallCreateBattleReCreate(ProtocolBase protocol)
		{
			// Same body as M2C_HitWallCreateBattleFunc: same result codes, same four-slot team
			// build and the same battle window call. It is reached as a separate entry point.
			M2C_HitWallCreateBattle recvparam = new M2C_HitWallCreateBattle();
			recvparam.Unpack(protocol.Data);	
			
			if(recvparam.cResult == 1)	//活动尚未开启
			{				
				SendNote(9336, null);
			}
			else if(recvparam.cResult == 2)	//井字战斗次数不足
			{			
				SendNote(5323, null);
			}
			else if(recvparam.cResult == 3)	//技能武器买光
			{
				SendNote(9043, null);
			}
			else if(recvparam.cResult == 0)//开始战斗
			{
				// Slots with a zero lUniqID are skipped, and the filled ones keep their slot index
				// as position.
				List<CHero> lBattleHeros = new List<CHero>();
				
				// Battle Heros Data
				if( recvparam.pBattle.cPlayerHeros[0].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[0]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 0, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
						
				if( recvparam.pBattle.cPlayerHeros[1].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[1]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 1, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}

				if( recvparam.pBattle.cPlayerHeros[2].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[2]
						, _WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 2, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
						
				if( recvparam.pBattle.cPlayerHeros[3].lUniqID != 0 )
				{
					CHero battlehero = new CHero(recvparam.pBattle.cPlayerHeros[3],
						_WORKSHOPDATA_.GetTechBonus(recvparam.pBattle.uPlayerTechDataIDs)
						, 3, BattleCalc.TeamIndex());
					lBattleHeros.Add(battlehero);
				}
				
				MainScreen.self.BeforeOpenHitWallBattleWnd(lBattleHeros.ToArray(), recvparam.pBattle.uMapID, recvparam.pBattle.nSeed, recvparam.pBattle.uPlayerTechDataIDs, recvparam.pBattle.aWallHitData);
			}
			else if(recvparam.cResult == 4)//开AP的情况
			{	
				// 打完刷新+购买AP按钮
				if(GeneralWnd<HitWallWnd>.m_Self != null)
				{
					// Code 4 triggers the AP button on HitWallWnd only if that window is open.
					GeneralWnd<HitWallWnd>.m_Self.OnGetAPBtn(null);
				}
			}
		}
    }
}
