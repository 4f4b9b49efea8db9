/*
 * Handles server-to-client messages for a partial main task class. Each handler takes an unpacked
 * packet, writes its contents into the shared player state in GData.PlayerParams, and then updates
 * whichever window shows that state. Most handlers switch on a result code: the success code
 * stores resources, items and hero data and drives the matching window, while other codes show a
 * note through SendNote or send the player to GoToChargePoint. Windows are reached through the
 * static GeneralWnd<T>.m_Self slot or through fields on MainScreen.self, and many handlers
 * null-check them, so a message that arrives while a window is closed only updates stored data.
 * The two workshop handlers take a raw ProtocolBase and unpack the packet themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;

namespace Oblefen.Tasks
{
    using FY.Tasks;
    using FY.Tasks.Base;
    using TELRELIN.Network;
    using TELRELIN.NetworkTasks;

    public partial class MainTask : FY.Tasks.Base.Task
    {
        # region 招募
        /// <summary>
        /// The pot window gets its after-eat step only while it is shown in the hierarchy. Its
        /// money block is rebuilt whenever the window exists, even if hidden, and this happens
        /// after the new resources are stored, so the rebuild reads the updated amounts.
        /// </summary>
        public void M2C_FireHeroFunc(M2C_FireHero recvparam)
        {
            if (MainScreen.self.m_MeltingPotWnd != null && MainScreen.self.m_MeltingPotWnd.gameObject.activeInHierarchy)//放生角色
            {
                MainScreen.self.m_MeltingPotWnd.AfterM2C_EatHero(1);
            }
            GData.PlayerParams.SetAccResData(recvparam.aAccResData);
            ReFreshUIData();
            // The hero-full check runs after the resources are stored and the UI is refreshed.
            GData.PlayerParams.CheckHeroFullTip();
            if (MainScreen.self.m_MeltingPotWnd != null)
            {
                MainScreen.self.m_MeltingPotWnd.InitForMoneyBlock();
            }
        }
        #endregion

        #region
        public void M2C_GetFriendDatasFunc(M2C_GetFriendDatas recvparam)
        {
            GData.PlayerParams.LoadFriendData(recvparam.friendDatas);
        }
        #endregion

        #region 公告
        public void M2C_LoadAnnouncesFunc(M2C_LoadAnnounces recvparam)
        {
            GData.PlayerParams.LoadAnnounce(recvparam.aAnnounces);
			// The announce window is re-initialised only when CheckCountry_JP returns false;
			// otherwise the announces are stored but no window is redrawn.
			if (MainScreen.self.m_AnnounceWnd != null && GData.CheckCountry_JP() == false)
			{
				MainScreen.self.m_AnnounceWnd.Init();
			}
        }
        #endregion
  
        public void M2C_DrawCardTimesData(M2C_DrawCardTimesData recvparam)
        {
            GData.PlayerParams.LoadDrawCardGiftTimes(recvparam.DrawCardTimes);
        }

        #region 扫荡
        /// <summary>
        /// Only the AND_SETUP result applies rewards and opens the result window; every other
        /// result shows note 5323 and leaves the stored data untouched.
        /// </summary>
        public void M2C_RaidsFunc(M2C_Raids recvparam)
        {
            if (recvparam.GetAndSetResult == M2C_Raids.RESULT.AND_SETUP)
            {
                GData.PlayerParams.SetAccResData(recvparam.accResData);
                // Reward items are merged one at a time through UpdateItem rather than passed as
                // one batch to LoadItemData.
                foreach(DB_ITEM_DATA item in recvparam.addRewardItems)
                {
                    GData.PlayerParams.UpdateItem(item);
                }
                GData.PlayerParams.UpdateHeroData(recvparam.addHeros);
                ReFreshUIData();
                // The next lines reach the window through GeneralWnd<RaidsResultWnd>.m_Self
                // straight after Create, so they rely on Create having filled that slot.
                GeneralWnd<RaidsResultWnd>.Create("RaidsResultWnd", "ResGUI/BattleWnd/");
                GeneralWnd<RaidsResultWnd>.m_Self.transform.parent = GData.m_MainPanel.transform;
                // This z offset of -1500 lies between the -1450 used for the daily gift alert and
                // the -1550 used for the day-change alert in this class.
                GeneralWnd<RaidsResultWnd>.m_Self.transform.localPosition = new Vector3(0, 0, -1500);
                GeneralWnd<RaidsResultWnd>.m_Self.gameObject.SetActive(true);
                // The data is set before PlayAnim so the animation runs on this packet's results.
                GeneralWnd<RaidsResultWnd>.m_Self.SetData(recvparam);
                GeneralWnd<RaidsResultWnd>.m_Self.PlayAnim(true);
                // Quest progress is requested again with update_type 0, but only while the quest
                // window exists.
                if (GeneralWnd<QuestWnd>.m_Self != null)
                {
                    C2M_UpdateQuest mesg = new C2M_UpdateQuest();
                    mesg.update_type = 0;
                    NetworkTask.PostPacket(mesg);
                }
            }
            else
            {
                SendNote(5323);
            }
        }
        #endregion

        #region 会员福利
        public void M2C_GetCHVIPBounsDataFunc(M2C_GetCHVIPBounsData recvparam)
        {

            GData.PlayerParams.m_CHVIPBounsData = recvparam.CHVIPBounsData;

            // The inner if is the body of this unbraced if. The remaining-times label is rewritten
            // from string 5496 only when both checks pass, but the bonus data above is stored in
            // every case.
            if(GData.CheckCountry_JP())
				if (GeneralWnd<GuildMoneyTreeWnd>.m_Self != null)
					GeneralWnd<GuildMoneyTreeWnd>.m_Self.m_RemainTimes.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(5496), GData.PlayerParams.m_CHVIPBounsData.nMoneyTreeTimes);

        }
        #endregion

        #region 找回道具
        public void M2C_GetDrawItemListFunc(M2C_GetDrawItemList recvparam)
        {
            // If the draw card window is closed, the list is dropped. CreateDrawItemMenuWnd must
            // run first, because the next line reads the m_DrawItemMenuWnd field it sets up.
            if (GeneralWnd<DrawCardWnd_New>.m_Self != null)
            {
                GeneralWnd<DrawCardWnd_New>.m_Self.CreateDrawItemMenuWnd(recvparam.cDrawItemType);
                GeneralWnd<DrawCardWnd_New>.m_Self.m_DrawItemMenuWnd.CreateItemObj(recvparam.uDrawItemList, recvparam.cDrawItemType, recvparam.nProbs);
            }
        }
        #endregion

        public void M2C_SaveBirthDayTicksFunc(M2C_SaveBirthDayTicks recvparam)
        {

        }

		public void M2C_GetVariousInfoFunc(M2C_GetVariousInfo recvparam)
		{
			if(GeneralWnd<VariousInfoWnd>.m_Self != null)
			{
				GeneralWnd<VariousInfoWnd>.m_Self.Init(recvparam.variousInfos);
			}
		}

		#region 讨伐
		/// <summary>
		/// The quest data is stored first, so ObjShow reads the new records when the activity
		/// window is open.
		/// </summary>
		public void M2C_LoadQuestDataFunc(M2C_LoadQuestData recvparam)
		{
			GData.PlayerParams.LoadQuestData(recvparam.QuestDatas);
			if (GeneralWnd<ActivityWnd>.m_Self != null)
			{ 
				GeneralWnd<ActivityWnd>.m_Self.ObjShow();
			}
		}
		#endregion

        /// <summary>
        /// Index i pairs pSkus[i] with nPayCoins[i], so nPayCoins must be at least as long as
        /// pSkus. One af_purchase event is sent per SKU: two SKUs give two events, each with
        /// quantity 1 and currency JPY.
        /// </summary>
        public void M2C_GetPayingListFunc(M2C_GetPayingList recvparam)
        {
            
            for (int i = 0; i < recvparam.pSkus.Length; i++)
            {
                // A new dictionary is built on each pass. Reusing one would make the second Add of
                // the same key throw.
                var tempDic = new Dictionary<string, string>();
                tempDic.Add("af_content_id", recvparam.pSkus[i]);
                tempDic.Add("af_currency", "JPY");
                tempDic.Add("af_revenue", recvparam.nPayCoins[i].ToString());
                tempDic.Add("af_quantity", "1");
                tempDic.Add("playerID",GData.PlayerParams.m_SelfData.login_id.ToString());
                // PlayerPrefs.GetInt returns 0 when the key has never been saved, so the world
                // field then reads 0.
                tempDic.Add("world",PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX).ToString());
                AppsFlyer.trackRichEvent("af_purchase", tempDic);
					
            }
        }

		# region 抽卡相关
		/// <summary>
		/// The coroutine runs on GData.gameMainObject over later frames, so this handler returns
		/// before GetPic finishes.
		/// </summary>
		public void M2C_GetDrawcardScheduleFunc(M2C_GetDrawcardSchedule recvparam)
		{
			GData.gameMainObject.StartCoroutine(DrawCardWnd_New.GetPic(recvparam));
		}
		#endregion

		public void M2C_GetOneSPAreaFunc(M2C_GetOneSPArea recvparam)
		{
			if(GeneralWnd<QuestWnd>.m_Self != null)
			{
				GeneralWnd<QuestWnd>.m_Self.GetOneSPArea(recvparam);
			}
		}

		#region 里装备
		/// <summary>
		/// Only result 0 applies the upgrade. Every other result shows note 1249 and leaves stored
		/// data unchanged.
		/// </summary>
		public void M2C_SmithEquip2Func(M2C_SmithEquip2 recvparam)
		{
			switch (recvparam.result)
			{
				case 0:
					// The hero is stored before the animation: its check point draws the window
					// again from the hero the player data holds.
					GData.PlayerParams.SetAccResData(recvparam.accResData);
					GData.PlayerParams.LoadItemData(recvparam.UpdateItem);
					GData.PlayerParams.m_ReloadItem = true;
					// UpdateHeroData takes an array, so the single hero is wrapped in a
					// one-element array. Other handlers here do the same.
					GData.PlayerParams.UpdateHeroData(new DB_HERO_DATA[1] { recvparam.heroDBData });
					ReFreshUIData();
					if (GeneralWnd<EquipUpgradeWnd2>.m_Self != null)
					{
						GeneralWnd<EquipUpgradeWnd2>.m_Self.StartUpgradeAnimation();
						// ShowResult runs right after the animation starts and is given the total
						// and bonus from the packet.
						GeneralWnd<EquipUpgradeWnd2>.m_Self.ShowResult(recvparam.uTotal, recvparam.uBonus);
					}
					break;
				default:
					SendNote(1249);
					break;
			}
		}

		public void M2C_DrawEquipBuffFunc(M2C_DrawEquipBuff recvparam)
		{
			switch (recvparam.result)
			{
				case 0://成功开启
					{
                            GData.PlayerParams.LoadItemData(recvparam.UpdateItem);
                            GData.PlayerParams.m_ReloadItem = true;
                            // Points and resources are applied only when the packet carries them.
                            // The recycling points display is refreshed only together with the
                            // resources.
                            if (recvparam.pointData != null)
                            {
                                GData.PlayerParams.SetPointsData(recvparam.pointData);
                            }
                            if (recvparam.accResData != null)
                            {
                                GData.PlayerParams.SetAccResData(recvparam.accResData);
                                GeneralWnd<DrawEquipBuffWnd>.m_Self.UpdateMyRecyclingPoints();
                            }
                            ReFreshUIData();
                            // Here the hero is stored after ReFreshUIData, and the confirm flag is
                            // set before playAnim so the animation can read it.
                            GData.PlayerParams.UpdateHeroData(new DB_HERO_DATA[1] { recvparam.heroDBData });
                            GeneralWnd<DrawEquipBuffWnd>.m_Self.m_Conform = recvparam.confirm;
                            GeneralWnd<DrawEquipBuffWnd>.m_Self.playAnim();
					}
					break;
				// Codes 1 and 4 show the same note, 7622. Code 6 opens the charge screen instead
				// of a note, and unknown codes do nothing.
				case 1://名誉点不足
					SendNote(7622);
					break;
				case 3://卷轴不足
					SendNote(1267);
					break;
				case 2://材料不足
					SendNote(1249);
					break;
				case 4:
					SendNote(7622);
					break;
				case 6://钻石不足
					GoToChargePoint();
					break;
				case 5://技能重复学习
					SendNote(9950);
					break;
		
				default:
					break;
			}
            
		}
		public void M2C_ChangeEquipBuffFunc(M2C_ChangeEquipBuff recvparam)
		{
			switch (recvparam.result)
			{
				case 0://成功开启
					{
						// The hero is stored even when the buff window is closed, so reopening it
						// shows the changed buff.
						GData.PlayerParams.UpdateHeroData(new DB_HERO_DATA[1]{recvparam.heroDBData});
						if( GeneralWnd<DrawEquipBuffWnd>.m_Self != null)
						{
                            GeneralWnd<DrawEquipBuffWnd>.m_Self.EnterUpdateData();
						}
					}
					break;
				case 1://玩家范围内没有指定魔装
					{
						SendNote(10206);
					}
					break;
				default:
					break;
			}

		}
        #endregion

        #region 吃掉
        public void M2C_ItemMeltingPotFunc(M2C_ItemMeltingPot recvparam)
        {
            switch (recvparam.result)
            {
                case 0:
                    //资源回收成功
                    GData.PlayerParams.SetAccResData(recvparam.accResData);
                    //ito的更新
                    GData.PlayerParams.LoadItemData(recvparam.itemDBDatas);
                    GData.PlayerParams.m_ReloadItem = true;
                    ReFreshUIData();
                    // The recycle list is cleared only after both window calls have run.
                    if (GeneralWnd<ItemMeltingPotWnd>.m_Self != null)
                    {
                        GeneralWnd<ItemMeltingPotWnd>.m_Self.UpdateData();
                        GeneralWnd<ItemMeltingPotWnd>.m_Self.AfterM2C_ItemMeltingPot();//此时刷新，就没有Dictionary的问题了
                        GeneralWnd<ItemMeltingPotWnd>.m_Self.m_ToRecycleList.Clear();
                    }
                    break;
                case 1:
                    //名誉点不足
                    SendNote(1214);
                    break;
                // Codes 2 to 5 fall through to one shared note.
                case 2:
                case 3:
                case 4:
                case 5:
                    SendNote(10206);
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region 每日签到
        public void M2C_GetPreviousDailyGiftFunc(M2C_GetPreviousDailyGift recvparam)
        {
            // Only code 0 applies the sign-in: it shows the server comment, reloads self data and
            // all items, and then updates the daily gift window.
            switch (recvparam.cResult)
            {
                case 0:
                    //获取成功
                    AlertWnd.Create(MainScreen.self.transform, new Vector3(0, 0, -1450), recvparam.pComment, null, false);
                    GData.PlayerParams.LoadSelfData(recvparam.selfData);
                    GData.PlayerParams.LoadItemData(recvparam.allItem);
                    GData.PlayerParams.m_ReloadItem = true;
                    GData.PlayerParams.m_DailyGiftData = recvparam.aDailyGiftData;
                    MainScreen.self.m_DailyGiftWnd.UpdateDailyGift();
                    MainScreen.self.m_DailyGiftWnd.AfterSign();
                    break;
                // Code 3 requests a fresh gift list. The reply is handled by
                // M2C_RefreshDailyGiftFunc, which opens or updates the daily gift window.
                case 3:
                    //没有签到奖励,重新获取签到奖励
                    NetworkTask.PostPacket(new C2M_RefreshDailyGift());
                    SendNote(10205);
                    break;
                case 4:
                    //注册时间不足15日,不能签到
                    SendNote(10206);
                    break;
                case 1:
                    //已经获取签到奖励，替补一
                    SendNote(10207);
                    break;
                case 2:
                    //已经获取签到奖励，替补二
                    SendNote(10208);
                    break;
                default:
                    break;
            }
        }

        public void M2C_RefreshDailyGiftFunc(M2C_RefreshDailyGift recvparam)
        {
            GData.PlayerParams.LoadSelfData(recvparam.selfData);
            // When the window is not open, the back key entry is registered before the window
            // opens. When it is open, only its refresh step runs, using the self data just loaded.
            if (MainScreen.self.m_DailyGiftWnd == null)
            {
                MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.NULL, BackKeys.BackBtnType.DAILY_GIFT_WND);
                MainScreen.self.OpenDailyGiftWnd();
            }
            else
            {
                MainScreen.self.m_DailyGiftWnd.AfterRefreshDailyGift();
            }
        }
        #endregion

        public void M2C_GetSalePointDataFunc(M2C_GetSalePointData recvparam)
        {
            GData.PlayerParams.LoadSalePointData(recvparam.aSalePointDatas);
            if (GeneralWnd<BuyPointWnd>.m_Self != null)
            {
                // The buy buttons are built before the purchase state is applied to them, and both
                // read the sale point data stored above.
                GeneralWnd<BuyPointWnd>.m_Self.CreateBuyBtn();
                GeneralWnd<BuyPointWnd>.m_Self.UpdatePurchaseState();
            }
        }
        #region 工会
        public void M2C_GetGuildDataFunc(M2C_GetGuildData recvparam)
        {
            // Any non-zero aResult leaves the stored guild data as it was and shows nothing.
            if (recvparam.aResult == 0)
            {
                GData.PlayerParams.UpdateGuildInfo(recvparam.guildInfo);
                GData.PlayerParams.UpdateGuildMyInfo(recvparam.guildMyInfo);
            }
        }

        #region 留言板
        public void M2C_UpdateMsgDatasFunc(M2C_UpdateMsgDatas recvparam)
        {
            // The send box is reset only if the board already exists, but OpenMsgBoardWnd runs
            // either way, with the whole packet.
            if (GeneralWnd<MsgBoardWnd>.m_Self != null)
            {
                GeneralWnd<MsgBoardWnd>.m_Self.ResetAfterSendMsg();
            }
            MainScreen.self.OpenMsgBoardWnd(recvparam);
        }

        public void M2C_MsgLikeErrorFunc(M2C_MsgLikeError recvparam)
        {
            // Types other than 0 and 1 show nothing.
            if (recvparam.type == 0)
            {
                SendNote(10502);
            }
            else if (recvparam.type == 1)
            {
                SendNote(10503);
            }
        }
        #endregion
		#endregion

		#region 消魔装备
		public void M2C_ExtractEquipBuffFunc(M2C_ExtractEquipBuff recvparam)
		{
			// The result codes here share their notes with the draw handler, but code 4 maps to
			// 9950 here, while there 4 maps to 7622 and 9950 belongs to code 5.
			switch(recvparam.result)
			{
			case 0:
				if (recvparam.accResData != null)
				{
					GData.PlayerParams.SetAccResData(recvparam.accResData);
				}
				GData.PlayerParams.LoadItemData(recvparam.UpdateItem);
				GData.PlayerParams.m_ReloadItem = true;
				GData.PlayerParams.UpdateHeroData(new DB_HERO_DATA[1]{recvparam.heroDBData});
				SendNote(9949);
				if(GeneralWnd<EquipWnd_Ver2>.m_Self != null)
				{
					// The equip window is rebuilt from the same hero record that was just stored.
					GeneralWnd<EquipWnd_Ver2>.m_Self.Init(recvparam.heroDBData);
				}
				break;
			case 1:
				SendNote(7622);
				break;
			case 3:
				SendNote(1267);
				break;
			case 2:
				SendNote(1249);
				break;
			case 4:
				SendNote(9950);
				break;
			default:
				break;
			}
		}

		public void M2C_InjectEquipBuffFunc(M2C_InjectEquipBuff recvparam)
		{
			switch(recvparam.result)
			{
			case 0:
				if (recvparam.pointData != null)
				{
					GData.PlayerParams.SetPointsData(recvparam.pointData);
				}
				if (recvparam.accResData != null)
				{
					GData.PlayerParams.SetAccResData(recvparam.accResData);
					GeneralWnd<DrawEquipBuffWnd>.m_Self.UpdateMyRecyclingPoints();
				}
                // The refresh runs after points and resources are stored and before items and the
                // hero are.
                ReFreshUIData();
                GData.PlayerParams.LoadItemData(recvparam.UpdateItem);
				GData.PlayerParams.m_ReloadItem = true;
				GData.PlayerParams.UpdateHeroData(new DB_HERO_DATA[1]{recvparam.heroDBData});
				// The confirm alert is created only after the item and hero data are stored.
				GeneralWnd<DrawEquipBuffWnd>.m_Self.CreateAlertForConfirm();
				break;
			case 1:
				SendNote(7622);
				break;
			case 4:
				SendNote(7622);
				break;
			case 3:
				SendNote(1267);
				break;
			case 2:
				SendNote(1249);
				break;
			case 5:
				SendNote(9950);
				break;
			default:
				break;
			}

		}

		public void M2C_LoadEquipBuffDataFunc(M2C_LoadEquipBuffData recvparam)
		{
			switch(recvparam.result)
			{
			case 0:
				// The window is opened first because the next line fills it through
				// GeneralWnd<ItemAppointWnd>.m_Self.
				MainScreen.self.OpenItemAppointWnd();
				GeneralWnd<ItemAppointWnd>.m_Self.UpdateItemDataBySkill(recvparam.aBuffSpecDatas);
				break;
			case 1:
				SendNote(7622);
				break;
			default:
				break;
			}
		}
		#endregion
        
		#region 工会
        public void M2C_SetAutoJoinSwitch(M2C_SetAutoJoinSwitch recvparam)
        {
            switch (recvparam.result)
            {
                case 0:
                    SendNote(5902);
                    GData.PlayerParams.UpdateGuildInfo(recvparam.newGuildInfo);
                    if (GeneralWnd<GuildWnd_Ver2>.m_Self != null)
                    {
                        // The button sprite follows bAutoJoin read back from the guild info stored
                        // one line above.
                        GeneralWnd<GuildWnd_Ver2>.m_Self.m_AutoJoinBtnSprite.SetActive(GData.PlayerParams.m_GuildInfo.bAutoJoin);
                    }
                    break;
				case 1:
					SendNote(5467);
					break;
				case 2:
					SendNote(7031);
					break;
				// Unlike most handlers in this class, an unknown result code still shows a note,
				// 5465.
				default:
                    SendNote(5465);
                    break;
            }
        }
        #endregion
        public void M2C_GetMarqueeData(M2C_GetMarqueeData recvparam)
        {
            MarqueeWnd.AddMarquee(recvparam.MaeqeeDatas);
        }
		public void M2C_ChangeDay(M2C_ChangeDay recvparam)
		{
			// The alert is handed TitleTask.ResendProtocol as its callback, placed at z -1550.
			AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), TELRELIN.GameData._STRINGDATA_.GetString(78), TitleTask.ResendProtocol);
		}

		#region 活动商店
		public void M2C_GetEventShopSchedule(M2C_GetEventShopSchedule recvparam)
		{
			GData.PlayerParams.m_EventShopSchedule=recvparam.eventShopData;
		}
		#endregion 
		#region 衔桃树

		public void M2C_LoadPeachClientData(M2C_LoadPeachClientData recvparam)
		{
			GData.PlayerParams.LoadPeachClientData(recvparam.PeachClientData);
		}
		public void M2C_UpdatePeachClientData(M2C_UpdatePeachClientData recvparam)
		{
			// The stored data is replaced before SetData, so the window draws from the new peach
			// data.
			GData.PlayerParams.LoadPeachClientData(recvparam.PeachClientData);
			GeneralWnd<PeachTreeWnd>.m_Self.SetData();
		}

		public void M2C_PeachTreeGetWater(M2C_PeachTreeGetWater recvparam)
		{
			// For the peach tree messages, 3 is the success code rather than 0.
			if(recvparam.cResult==3)
			{
				GData.PlayerParams.LoadPeachClientData(recvparam.PeachClientData);
				GeneralWnd<PeachTreeWnd>.m_Self.ShowTreeWater();
			}
			else if(recvparam.cResult == 1)
			{
				SendNote(9530);
			}
			else
			{
				SendNote(5323);
			}
		}
		public void M2C_PeachTreeGetItem(M2C_PeachTreeGetItem recvparam)
		{
			// On success the whole packet goes to the window. This handler stores no peach data.
			if(recvparam.aResult==3)
			{
				GeneralWnd<PeachTreeWnd>.m_Self.ShowGetItem(recvparam);
			}
			else
			{
				SendNote(5323);
			}
		}

		public void M2C_PeachTreeEvent(M2C_PeachTreeEvent recvparam)
		{
			// Only the failure path reloads peach data from the packet. On success the packet is
			// passed to ShowEvent without being stored here.
			if(recvparam.cResult==3)
			{
				GeneralWnd<PeachTreeWnd>.m_Self.ShowEvent(recvparam);
			}
			else
			{
				GData.PlayerParams.LoadPeachClientData(recvparam.PeachClientData);
				SendNote(5323);
			}

		}
		#endregion
		#region 工房
		public void M2C_TechResearch(TELRELIN.Network.ProtocolBase protocol)
		{
			// This handler receives the raw protocol, so it builds and unpacks the packet itself
			// before reading cType.
			M2C_TechResearch recvparam = new M2C_TechResearch();
			recvparam.Unpack(protocol.Data);

			switch (recvparam.cType)
			{
				// On success the new research is added and the workshop window and UI are
				// refreshed. The factory counter badge is then shown with -2 when
				// ShowHintForMenuInfoBtn is true and 0 otherwise.
				case 0:
					GData.PlayerParams.AddTechResearch(recvparam.TechData);
					if (GeneralWnd<WorkShopWnd>.m_Self != null)
					{
						GeneralWnd<WorkShopWnd>.m_Self.UpdateData();
					}
                    ReFreshUIData();
					// The name note is shown only when the research ID is found in the workshop
					// table. An unknown ID skips it.
					_WORKSHOPDATA_ workShopData = TELRELIN.GameData._GAMEDATA_<uint,_WORKSHOPDATA_>.GetData(recvparam.TechData.uTechID);
                    CountObj.ShowCountObj(CountObj.CountType.FACTORY, GData.PlayerParams.ShowHintForMenuInfoBtn()?-2:0);
					if (workShopData != null)
						SendNote(string.Format(TELRELIN.GameData._STRINGDATA_.GetString(5315), workShopData.pName));
					break;
				// Codes 1 to 5 map to notes 5310 to 5314, each code plus 5309: code 3 gives 5312.
				case 1:
					SendNote(5310);
					break;
				case 2:
					SendNote(5311);
					break;
				case 3:
					SendNote(5312);
					break;
				case 4:
					SendNote(5313);
					break;
				case 5:
					SendNote(5314);
					break;
				case 6:
					SendNote(1214);
					break;
				case 7:
					GoToChargePoint();
					break;
                case 8:
                    SendNote(5399);
                    break;
                default:
					return;
			}

		}


		public void M2C_TechReset(TELRELIN.Network.ProtocolBase protocol)
		{
			M2C_TechReset recvparam = new M2C_TechReset();
			recvparam.Unpack(protocol.Data);

			switch (recvparam.cType)
			{ 
				case 0:
					// An empty array, not null, is passed so the stored tech list is reset to zero
					// records.
					GData.PlayerParams.LoadTechData(new DB_TECH_DATA[0]);
					GData.PlayerParams.LoadParty(recvparam.parties);
					GData.PlayerParams.SetAccResData(recvparam.accResData);
					ReFreshUIData();
					if (GeneralWnd<WorkShopWnd>.m_Self != null)
					{
						GeneralWnd<WorkShopWnd>.m_Self.ResetData();
					}
					SendNote(5321);
					break;
				case 1:
					SendNote(5322);
					break;
				case 2:
					SendNote(5323);
					break;
				case 3:
					GoToChargePoint();
					break;
				case 4:
					SendNote(5328);
					break;
				case 5:
					// The limit shown in note 5329 is the fixed number 20.
					SendNote(string.Format(TELRELIN.GameData._STRINGDATA_.GetString(5329), 20));
					break;
				case 6:
					// The shown hero limit is a base of 100 when CheckCountry_JP is true,
					// otherwise 30, plus GetHeroPlusLimit. Example: base 30 and a plus limit of 10
					// give 40.
					int heroPlusLimit = 0;
                    if (GData.CheckCountry_JP())
                    {
                        heroPlusLimit = 100;
                    }
                    else
                    { 
                        heroPlusLimit = 30;
                    }
                    SendNote(string.Format(TELRELIN.GameData._STRINGDATA_.GetString(5330), heroPlusLimit + GData.PlayerParams.GetHeroPlusLimit()));
					break;
				case 7:
                    // The item limit uses the same pattern, with a base of 50 or 30 plus
                    // GetItemPlusLimit.
                    int itemPlusLimit = GData.CheckCountry_JP() ? 50 : 30;
					SendNote(string.Format(TELRELIN.GameData._STRINGDATA_.GetString(5331), itemPlusLimit + GData.PlayerParams.GetItemPlusLimit()));
					break;
				default:
					return;
			}

		}

		public void M2C_GetTechDataFunc(M2C_GetTechData recvparam)
		{
			GData.PlayerParams.LoadTechData(recvparam.allTechDBData);
		}

		#endregion
		#region 英雄吃掉
		public void M2C_GetExplodeDataFunc(M2C_GetExplodeData recvparam)
		{
			switch(recvparam.cType)
			{
				// Code 0 passes both reward lists to the window. Codes 1 and 2 show a note and
				// clear the selected hero with null.
				case 0:
				if(GeneralWnd<ExplodeWnd>.m_Self != null)
				{
					GeneralWnd<ExplodeWnd>.m_Self.SetExplodeData(recvparam.uCertainlyGets,recvparam.uOddsGets);
				}
				break;
				case 1:
					{
						SendNote(1409);
						if(GeneralWnd<ExplodeWnd>.m_Self != null)
						{
                            GeneralWnd<ExplodeWnd>.m_Self.SetExplodeHero(null);
						}
					}	
				break;
				case 2:
					{
						SendNote(1410);
						if(GeneralWnd<ExplodeWnd>.m_Self != null)
						{
                            GeneralWnd<ExplodeWnd>.m_Self.SetExplodeHero(null);
						}
					}	
				break;
				default:
				break;

			}
		}

		public void M2C_ExplodeFunc(M2C_Explode recvparam)
		{
			switch(recvparam.cType)
			{
				case 0:
				{

					// On success, resources, points and items are stored before the hero is
					// removed from m_HeroDatas by its lUniqID. The refresh and the hero-full check
					// then see the reduced hero list.
					GData.PlayerParams.SetAccResData(recvparam.accResData);
					GData.PlayerParams.SetPointsData(recvparam.pointsData);
					GData.PlayerParams.LoadItemData(recvparam.UpdateItem);
					GData.PlayerParams.m_ReloadItem = true;
					GData.PlayerParams.m_HeroDatas.Remove(recvparam.HeroDBdata.lUniqID);
					ReFreshUIData();
					GData.PlayerParams.CheckHeroFullTip();
					// The animation runs only when pComment is not the empty string, and it runs
					// as a coroutine started on the explode window itself.
					if(recvparam.pComment != string.Empty) 
					{
						GeneralWnd<ExplodeWnd>.m_Self.StartCoroutine(GeneralWnd<ExplodeWnd>.m_Self.PlayAnim(recvparam.pComment,recvparam.GetItemIDs));
					}
				}
			
				break;
				// Codes 3 and 4 show the same notes, 1409 and 1410, that codes 1 and 2 show in
				// M2C_GetExplodeDataFunc.
				case 4:
				SendNote(1410);
				break;
				case 3:
				SendNote(1409);
				break;
				case 1:
				SendNote(1214);
				break;
				case 2:
				GoToChargePoint();
				break;
				default:
				break;

			}
		}
        #endregion
    }
}
