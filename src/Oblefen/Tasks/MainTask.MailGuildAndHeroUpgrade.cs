/*
 * Handles server replies for guild messages, mail and gift boxes, the guild money tree and
 * workshop tech, rankings, boss reports, and hero level-up, fusion, rank-up and item combining, as
 * part of the main task class. Most handlers create the matching reply object, unpack the raw
 * protocol bytes into it, then branch on a result code. On success they write the returned
 * account, item, hero, points or tech data into GData.PlayerParams, call ReFreshUIData, and pass
 * the reply to whichever window instance is non-null. On failure they pass a fixed text id to
 * SendNote. The last three handlers receive replies that are already unpacked.
 */
namespace Oblefen.Tasks
{
	using System.Linq;
	using TELRELIN.GameData;
	using FY.Tasks;
	using FY.Tasks.Base;

	//=====================================================================================================
	public partial class MainTask : Task
	{
		/// <summary>
		/// Reply to sending a guild message; the reply object must be unpacked from protocol.Data
		/// before any field is read, as in every raw-protocol handler below.
		/// </summary>
		public void M2C_SendGuildMsg(TELRELIN.Network.ProtocolBase protocol)
		{

			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_SendGuildMsg recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_SendGuildMsg();
			recvparam.Unpack(protocol.Data);

			// Result 0 updates each of two windows separately, so either, both or neither may
			// change; any code without a branch here does nothing.
			if (recvparam.aResult == 0)
			{
				//讯息已送出
				if (GeneralWnd<GuildMessageWnd>.m_Self != null)
					GeneralWnd<GuildMessageWnd>.m_Self.ResetAfterSendMsg(recvparam.guildMsg);

				//公会讯息还是无法送出
				if (GeneralWnd<ImmediateWnd>.m_Self != null)
				{
					// Sets the immediate window's sent flag and greys its send background, so that
					// window's state reflects the message this reply confirms.
					GeneralWnd<ImmediateWnd>.m_Self.m_IsSendGuildMsg = true;
					GeneralWnd<ImmediateWnd>.m_Self.m_SendGuildMsgBg.color = UnityEngine.Color.gray;
				}
			}
			else if (recvparam.aResult == 4)
			{
				//时间过久请回主页
				SendNote(5465u);
			}
			else if (recvparam.aResult == 6)
			{
				//消息过长
				SendNote(5472u);
			}
			else if (recvparam.aResult == 1)
			{
				//文字为空
				SendNote(5473u);
			}
			else if (recvparam.aResult == 5)
			{
				//请先选择帮会
				SendNote(5467u);
			}
			else if (recvparam.aResult == 2)
			{
				//只有大于等于3级的VIP才能发公会消息
				SendNote(5474u);
			}
			else if (recvparam.aResult == 3)
			{
				//只有帮主、副帮主、长老才能发的公会消息
				SendNote(5475u);
			}
		}

		/// <summary>
		/// Reply to a request for older guild messages; on success the window gets the message
		/// batch plus bMoreMsg, which it uses to decide whether further history exists.
		/// </summary>
		public void M2C_GetOldGuildMsg(TELRELIN.Network.ProtocolBase protocol)
		{

			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetOldGuildMsg recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetOldGuildMsg();
			recvparam.Unpack(protocol.Data);

			// Here the codes differ from M2C_SendGuildMsg: 1 and 2 map to the notes that codes 4
			// and 5 produce there, so codes cannot be shared between these two handlers.
			if (recvparam.aResult == 0)
			{
				//成功
				if (GeneralWnd<GuildMessageWnd>.m_Self != null)
					GeneralWnd<GuildMessageWnd>.m_Self.AfterGetOldMsg(recvparam.guildMsg, recvparam.bMoreMsg);
			}
			else if (recvparam.aResult == 1)
			{
				//时间过久请回主页
				SendNote(5465u);
			}
			else if (recvparam.aResult == 2)
			{
				//请先选择帮会
				SendNote(5467u);
			}
		}

		/// <summary>
		/// Reply to sending mail, which may come from the mail window, a friend tip or the social
		/// menu.
		/// </summary>
		public void M2C_SendMail(TELRELIN.Network.ProtocolBase protocol)
		{ 
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_SendMail recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_SendMail();
			recvparam.Unpack(protocol.Data);

			// Only the first non-null window in this order gets the result; mail window wins over
			// friend tip, which wins over social menu. The account resources are stored and the UI
			// refreshed inside each branch, so when none of the three windows exists the reply's
			// resource data is not applied.
			if (MainScreen.self.m_MailWnd != null)
			{
				GData.PlayerParams.SetAccResData(recvparam.aAccResData);
				ReFreshUIData();
				MainScreen.self.m_MailWnd.SendMailResult(recvparam);
			}
			else if (GeneralWnd<FriendDataTip>.m_Self != null)
			{
				GData.PlayerParams.SetAccResData(recvparam.aAccResData);
				ReFreshUIData();
				GeneralWnd<FriendDataTip>.m_Self.SendMailResult(recvparam);
			}
			else if (GeneralWnd<SocialMenuWnd>.m_Self != null)
			{
				GData.PlayerParams.SetAccResData(recvparam.aAccResData);
				ReFreshUIData();
				GeneralWnd<SocialMenuWnd>.m_Self.SendMailResult(recvparam);
			}
		}

		/// <summary>
		/// Opens the gift box window with the received list and the total count straight from the
		/// reply, with no result code check.
		/// </summary>
		public void M2C_LoadGiftBoxList(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_LoadGiftBoxList recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_LoadGiftBoxList();
			recvparam.Unpack(protocol.Data);

			MainScreen.self.CreateAndOpenGiftBoxWnd(recvparam.cGiftBoxDatas, recvparam.iTotalCount);
		}

		/// <summary>
		/// Reply to claiming a gift box; unlike most handlers the result field is bResult and is
		/// switched rather than compared in a chain.
		/// </summary>
		public void M2C_GetGiftBox(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetGiftBox recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetGiftBox();
			recvparam.Unpack(protocol.Data);

			switch (recvparam.bResult)
			{
				case 0: //成功
					// The stores are updated in this order and ReFreshUIData runs only after all
					// five, so the refresh sees accounts, items, heroes and points from the same
					// reply; m_ReloadItem is raised after LoadItemData to flag that item data
					// changed.
					GData.PlayerParams.SetAccResData(recvparam.aAccResData);
					GData.PlayerParams.LoadItemData(recvparam.aUpdateItem);
					GData.PlayerParams.m_ReloadItem = true;
					GData.PlayerParams.UpdateHeroData(recvparam.aUpdateHeroDatas);
					GData.PlayerParams.SetPointsData(recvparam.aPointsData);
					ReFreshUIData();

					if (GeneralWnd<GiftBoxWnd>.m_Self != null)
					{
						GeneralWnd<GiftBoxWnd>.m_Self.GetGiftSuccess();
						// Passes the updated gift box list back with 0 as the second argument, in
						// the same position where M2C_LoadGiftBoxList passes the total count.
						GeneralWnd<GiftBoxWnd>.m_Self.SetData(recvparam.cGiftBoxDatas, 0);
					}
					break;
				case 1:
					//背包空间不足，无法领取
					SendNote(5216u);
					break;
				case 2:
					//该物品已经领取
					SendNote(9105u);
					break;
				case 3:
					//邮箱物品不存在
					SendNote(9104u);
					break;
			}
		}

		/// <summary>
		/// Forwards the whole mail list reply to the mail window; when that window is null the list
		/// is dropped.
		/// </summary>
		public void M2C_LoadMailList(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_LoadMailList recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_LoadMailList();
			recvparam.Unpack(protocol.Data);
			if (MainScreen.self.m_MailWnd != null)
				MainScreen.self.m_MailWnd.UpdateMailList(recvparam);
		}

		/// <summary>
		/// Reply to claiming a mail attachment; success applies the same five updates in the same
		/// order as M2C_GetGiftBox, but the open mail is refreshed from aDBMail instead of a list.
		/// </summary>
		public void M2C_GetMailGift(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetMailGift recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetMailGift();
			recvparam.Unpack(protocol.Data);

			switch (recvparam.eResult)
			{
				case 0: //成功
					GData.PlayerParams.SetAccResData(recvparam.aAccResData);
					GData.PlayerParams.LoadItemData(recvparam.aUpdateItem);
					GData.PlayerParams.m_ReloadItem = true;
					GData.PlayerParams.UpdateHeroData(recvparam.aUpdateHeroDatas);
					GData.PlayerParams.SetPointsData(recvparam.aPointsData);
					ReFreshUIData();

					// Both the mail window and its read panel must exist before the mail is
					// updated, since m_MailRead is reached through m_MailWnd.
					if (MainScreen.self.m_MailWnd != null && MainScreen.self.m_MailWnd.m_MailRead != null)
						MainScreen.self.m_MailWnd.m_MailRead.UpdateMail(recvparam.aDBMail);
					break;
				case 1:
					//背包空间不足，无法领取
					SendNote(5216u);
					break;
				case 3:
					//邮箱物品不存在
					SendNote(4917u);
					break;
				case 7:
					//VIP等级不足
					SendNote(5634u);
					break;
				case 5:
					//技能道具不足
					SendNote(5635u);
					break;
				// Instead of a note, code 4 shows a yes/no alert whose confirm callback is
				// OpenMeltingPotWnd, with message and button text both loaded from the string
				// table.
				case 4://在熔炼的时候如果背包已满
					   //点击之后，呼出熔炼界面
					AlertYesNo.Create(GData.m_MainPanel.transform, new UnityEngine.Vector3(0, 0, -1300), TELRELIN.GameData._STRINGDATA_.GetString(4918u), null, OpenMeltingPotWnd, "", TELRELIN.GameData._STRINGDATA_.GetString(1268u));
					break;
				case 6:
					SendNote(4807u);
					break;
			}
		}

		/// <summary>
		/// Passes the loaded mail to the mail window to open it; the reply is ignored when that
		/// window is null.
		/// </summary>
		public void M2C_LoadMailData(TELRELIN.Network.ProtocolBase protocol)
		{ 
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_LoadMailData recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_LoadMailData();
			recvparam.Unpack(protocol.Data);
			
			if (MainScreen.self.m_MailWnd != null)
				MainScreen.self.m_MailWnd.OpenMail(recvparam);
		}

		/// <summary>
		/// Stores the player's own data first so that UpdateMessage, which takes no argument, reads
		/// the new values.
		/// </summary>
		public void M2C_ChangeMessage(TELRELIN.Network.ProtocolBase protocol)
		{

			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_ChangeMessage recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_ChangeMessage();
			recvparam.Unpack(protocol.Data);

			GData.PlayerParams.LoadSelfData(recvparam.SelfData);

			if (MainScreen.self.m_ChangeMainHeroWnd != null)
				MainScreen.self.m_ChangeMainHeroWnd.UpdateMessage();
		}

		/// <summary>
		/// Reply to playing the guild money tree; code 0 stores account resources and the player's
		/// guild member info before the window plays its animation with the full reply.
		/// </summary>
		public void M2C_PlayMoneyTree(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_PlayMoneyTree recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_PlayMoneyTree();
			recvparam.Unpack(protocol.Data);

			if (recvparam.aResult == 0)
			{
				GData.PlayerParams.SetAccResData(recvparam.accResData);
				GData.PlayerParams.UpdateGuildMyInfo(recvparam.memberObj);

				if (GeneralWnd<GuildMoneyTreeWnd>.m_Self != null)
				{
					GeneralWnd<GuildMoneyTreeWnd>.m_Self.PlayAnimWishoutGyro(recvparam);
				}
			}
			else if (recvparam.aResult == 1)
			{
				//时间过久请回主页
				SendNote(5465);
			}
			else if (recvparam.aResult == 2)
			{
				//请先选择帮会
				SendNote(5467);
			}
			else if (recvparam.aResult == 3)
			{
				//没有摇奖次数						
				SendNote(5468);
			}
			else if (recvparam.aResult == 4)
			{
				//不在活动时间范围内
				SendNote(5493);
			}
			else if (recvparam.aResult == 5)
			{
				//活动关闭
				SendNote(5494);
			}
		}

		/// <summary>
		/// Reply to asking whether the money tree may be played; when enabled, tech data is loaded
		/// before the tree window opens so it sees current tech, and player info is refreshed
		/// afterwards.
		/// </summary>
		public void M2C_EnablePlayMoneyTree(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_EnablePlayMoneyTree recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_EnablePlayMoneyTree();
			recvparam.Unpack(protocol.Data);

			if (recvparam.bEnable == true)
			{
				GData.PlayerParams.LoadTechData(recvparam.allTechData);
				MainScreen.self.OpenGuildMoneyTree();

				MainScreen.self.RefreshPlayerInfo();
			}
			else
			{
				// A false bEnable gives the same note as money tree code 4, which the comment
				// there marks as being outside the event time.
				SendNote(5493);
			}
		}

		/// <summary>
		/// Reply to researching or donating to a guild tech; result 0 updates three stores and then
		/// the workshop window, and the other codes only produce notes.
		/// </summary>
		public void M2C_GuildTechResearch(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GuildTechResearch recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GuildTechResearch();
			recvparam.Unpack(protocol.Data);

			if (recvparam.result == 0)
			{
				//更新自己帮会工坊科技数据
				GData.PlayerParams.LoadTechData(recvparam.allTechDBData);
				// Both the player's tech data and the guild tech data are replaced, along with the
				// guild info, before the workshop window refreshes.
				GData.PlayerParams.LoadGTechData(recvparam.allGTechDBData);
				GData.PlayerParams.UpdateGuildInfo(recvparam.myGuildInfo);

				// Items are replaced only when the reply carries at least one; a null or empty
				// array leaves item data and m_ReloadItem untouched.
				if (recvparam.allItems != null && recvparam.allItems.Length > 0)
				{
					GData.PlayerParams.LoadItemData(recvparam.allItems);
					GData.PlayerParams.m_ReloadItem = true;
				}

				if (GeneralWnd<GuildWorkShopWnd>.m_Self != null)
					GeneralWnd<GuildWorkShopWnd>.m_Self.UpdateData();

				SendNote(7009);
			}
			else if (recvparam.result == 7)
			{
				//没有帮会，错误
				SendNote(7011);
			}
			else if (recvparam.result == 8)
			{
				//已经捐献超过最大值
				SendNote(7012);
			}
			else if (recvparam.result == 1)
			{
				//时间过久请回主页
				SendNote(5465);
			}
			else if (recvparam.result == 2)
			{
				//请先选择帮会
				SendNote(5467);
			}
			else if (recvparam.result == 6)
			{
				//材料不足
				SendNote(5313);
			}
			else if (recvparam.result == 5)
			{
				//部分捐献完成
				SendNote(7015);
			}
			else if (recvparam.result == 9)
			{
				//背包空间不足
				SendNote(5399);
			}
			else if (recvparam.result == 4)
			{
				//捐献完成
				SendNote(7013);
			}
			else if (recvparam.result == 3)
			{
				//威望值完成
				SendNote(7014);
			}
		}
		
		/// <summary>
		/// Rebuilds the player's guild tech list from the server list, then opens the workshop;
		/// only result 1 does anything.
		/// </summary>
		public void M2C_GetGuildTechDBData(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetGuildTechDBData recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetGuildTechDBData();
			recvparam.Unpack(protocol.Data);

			// First pass removes every stored level of each guild-type tech, so the second pass
			// starts from an empty guild set and no stale level remains.
			if (recvparam.result == 1)
			{
				//删除帮会科技数据库类型的数据
				foreach (uint key in _WORKSHOPDATA_.MaxTechLv.Keys.ToArray())
				{
					_WORKSHOPDATA_ tech = _GAMEDATA_<uint, _WORKSHOPDATA_>.GetData(key);
					// Keys with no workshop entry, or whose shop type is not guild, are kept as
					// they are.
					if (tech == null || tech.ShopType != _WORKSHOPDATA_.SHOP_TYPE.GUILD)
						continue;

					uint techid = 0;
					// Repeatedly removes the highest-level tech id for this key until
					// GetMaxLevelTechID returns 0; the loop ends only because each RemoveTech
					// lowers what that call returns.
					while ((techid = GData.PlayerParams.GetMaxLevelTechID(key)) != 0)
						GData.PlayerParams.RemoveTech(techid);
				}

				//依据接收的新数据，创建科技数据
				for (int i = 0; i < recvparam.GTechDBData.Length; i++)
				{
					_WORKSHOPDATA_ tech = _GAMEDATA_<uint, _WORKSHOPDATA_>.GetData(recvparam.GTechDBData[i].uTechID);
					// A tech counts as learned only when its invested item count reaches the
					// required tech points; for example with uNeedTechPoint 100, a count of 100 is
					// added and 99 is not. Unknown tech ids are skipped.
					if (tech != null && recvparam.GTechDBData[i].nInvestItemCount >= tech.uNeedTechPoint)
					{
						// Each learned tech record carries only the player's login id and the tech
						// id; ReplaceTech then stores it.
						TELRELIN.Network.Protocols.GameClient.GameServer.DB_TECH_DATA learnedTech = new TELRELIN.Network.Protocols.GameClient.GameServer.DB_TECH_DATA();
						learnedTech.lAccID = GData.PlayerParams.m_SelfData.login_id;
						learnedTech.uTechID = recvparam.GTechDBData[i].uTechID;
						GData.PlayerParams.ReplaceTech(learnedTech);
					}
				}
				
				// The full guild tech list is loaded after the learned set is rebuilt, including
				// entries that fell below their threshold, and only then is the workshop opened.
				GData.PlayerParams.LoadGTechData(recvparam.GTechDBData);
				MainScreen.self.OpenGuildWorkShop();
			}
		}

		/// <summary>
		/// Reply to deleting mail; with the mail window open, the list is reloaded, the select-all
		/// mark is hidden and the delete button icon is reset.
		/// </summary>
		public void M2C_DeleteMail(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_DeleteMail recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_DeleteMail();
			recvparam.Unpack(protocol.Data);

			if (MainScreen.self.m_MailWnd != null)
			{
				MainScreen.self.m_MailWnd.LoadMailList(true);
				MainScreen.self.m_MailWnd.m_AllCheckBtnSprite.SetActive(false);
				MainScreen.self.m_MailWnd.m_DeleteBtnPic.LoadAndSetIconExbyAtlas("BtnBlack", "ui_common01", true);
				// The canNotDelete note appears only when the mail window exists, since the check
				// is inside that branch.
				if (recvparam.canNotDelete)
					SendNote(5633);
			}
		}

		/// <summary>
		/// Hands the whole count reply to the main screen, with no result check.
		/// </summary>
		public void M2C_GetCountByBtnMenuWnd(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetCountByBtnMenuWnd recvParam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetCountByBtnMenuWnd();
			recvParam.Unpack(protocol.Data);
			MainScreen.self.UpdateCount(recvParam);
		}

		/// <summary>
		/// Replaces item data from the reply; unlike the claim handlers it neither raises
		/// m_ReloadItem nor calls ReFreshUIData.
		/// </summary>
		public void M2C_ReloadItemData(TELRELIN.Network.ProtocolBase protocol)
		{ 
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_ReloadItemData recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_ReloadItemData();
			recvparam.Unpack(protocol.Data);

			GData.PlayerParams.LoadItemData(recvparam.ItemData);
		}

		/// <summary>
		/// Reply to a boss report request; code 2 gives a note and code 0 stores the report.
		/// </summary>
		public void M2C_GetBossReportFunc(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetBossReport recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetBossReport();
			recvparam.Unpack(protocol.Data);
			if (recvparam.cResult == 2)
			{
				//报告数据错误
				SendNote(9328u);
			}
			else if (recvparam.cResult == 0)
			{
				// The report is stored before SetBossReportData is called, because that call takes
				// no argument and reads the stored report.
				GData.PlayerParams.m_BossReportData = recvparam.BossReport;
				if (GeneralWnd<BossFightWnd>.m_Self != null)
				{
					GeneralWnd<BossFightWnd>.m_Self.SetBossReportData();
				}
			}
		}

		/// <summary>
		/// Routes ranking data by eType to a feature window; each branch converts the reply arrays
		/// to lists.
		/// </summary>
		public void M2C_GetRanking(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetRanking recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_GetRanking();
			recvparam.Unpack(protocol.Data);

			// If the window for a matched type is null the data is dropped; it does not fall
			// through to the ranking board.
			if (recvparam.eType == 3)		//每日活动(点攻略本得到的排行榜消息)
			{
				if (GeneralWnd<ActivityMapWnd>.m_Self != null)
					GeneralWnd<ActivityMapWnd>.m_Self.SetRankingDatas(recvparam.cRankingDatas.ToList<TELRELIN.Network.Protocols.GameClient.GameServer.RANKING_DATA>(),
						recvparam.sChampionTalk,
						recvparam.iMyRank);
			}
			else if (recvparam.eType == 4)  //收藏集(点攻略本得到的排行榜消息)
			{
				if (GeneralWnd<PointCollectionWnd>.m_Self != null)
					GeneralWnd<PointCollectionWnd>.m_Self.SetRankingDatas(recvparam.cRankingDatas.ToList<TELRELIN.Network.Protocols.GameClient.GameServer.RANKING_DATA>(),
						recvparam.sChampionTalk,
						recvparam.iMyRank);
			}
			else if (recvparam.eType == 7)  //世界BOSS(点攻略本得到的排行榜消息)
			{
				// Only the world boss type also passes guild rankings and the player's guild rank.
				if (GeneralWnd<BossFightWnd>.m_Self != null)
					GeneralWnd<BossFightWnd>.m_Self.SetRankingDatas(recvparam.cRankingDatas.ToList<TELRELIN.Network.Protocols.GameClient.GameServer.RANKING_DATA>(),
						recvparam.sChampionTalk,
						recvparam.iMyRank,
						recvparam.cRankingGuildData.ToList<TELRELIN.Network.Protocols.GameClient.GameServer.RANKING_DATA>(),
						recvparam.iMyGuildRank);
			}
			else if (recvparam.eType == 8)  //打烊烊(点攻略本得到的排行榜消息)
			{
				if (GeneralWnd<HitWallWnd>.m_Self != null)
					GeneralWnd<HitWallWnd>.m_Self.SetRankingDatas(recvparam.cRankingDatas.ToList<TELRELIN.Network.Protocols.GameClient.GameServer.RANKING_DATA>(),
						recvparam.sChampionTalk,
						recvparam.iMyRank);
			}
			else if (recvparam.eType == 9)  //即时战斗(点攻略本得到的排行榜消息)
			{
				if (GeneralWnd<ImmediateWnd>.m_Self != null)
					GeneralWnd<ImmediateWnd>.m_Self.SetRankingDatas(recvparam.cRankingDatas.ToList<TELRELIN.Network.Protocols.GameClient.GameServer.RANKING_DATA>(),
						recvparam.sChampionTalk,
						recvparam.iMyRank);
			}
			else  //排行榜
			{
				// Every other type goes to the ranking board together with its eType, so for
				// example eType 5 reaches the board with 5.
				if (GeneralWnd<RankingBoardWnd>.m_Self != null)
					GeneralWnd<RankingBoardWnd>.m_Self.SetRankingDatas(recvparam.eType,
						recvparam.cRankingDatas.ToList<TELRELIN.Network.Protocols.GameClient.GameServer.RANKING_DATA>(),
						recvparam.sChampionTalk);
			}
		}
		/// <summary>
		/// Writes the server-generated name into the name input field when that window exists.
		/// </summary>
		public void M2C_RandomName(TELRELIN.Network.ProtocolBase protocol)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_RandomName recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_RandomName();
			recvparam.Unpack(protocol.Data);
			if (GeneralWnd<InputNameWnd>.m_Self != null)
				GeneralWnd<InputNameWnd>.m_Self.m_NameInput.text = recvparam.pName;
		}

		/// <summary>
		/// Reply to a hero level-up; result types 1 and 2 are both handled as success.
		/// </summary>
		public void M2C_UpdataLevelUp(TELRELIN.Network.ProtocolBase protocol)
		{ 
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_UpdataLevelUp recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_UpdataLevelUp();
			recvparam.Unpack(protocol.Data);

			if (recvparam.cResultType == 1 || recvparam.cResultType == 2)
			{
				GData.PlayerParams.SetAccResData(recvparam.accResData);
				// The single returned hero is wrapped in a one-element array because
				// UpdateHeroData takes an array.
				GData.PlayerParams.UpdateHeroData(new TELRELIN.Network.Protocols.GameClient.GameServer.DB_HERO_DATA[] { recvparam.HeroData });
				// The success animation needs the window to exist and be active in the hierarchy,
				// not just non-null.
				if (GeneralWnd<HeroLevelUpWnd>.m_Self != null && GeneralWnd<HeroLevelUpWnd>.m_Self.gameObject.activeInHierarchy)
					GeneralWnd<HeroLevelUpWnd>.m_Self.ShowSuccessAnim(recvparam);
			}
			else if (recvparam.cResultType == 6)
			{
				SendNote(1132u);
			}
			else if (recvparam.cResultType == 4)
			{
				SendNote(1131u);
			}
			else if (recvparam.cResultType == 5)
			{
				SendNote(1130u);
			}
			else if (recvparam.cResultType == 3)
			{
				SendNote(1129u);
			}
		}

		/// <summary>
		/// Reply to consuming heroes for experience; result types 1 and 2 both count as success.
		/// </summary>
		public void M2C_EatHero(TELRELIN.Network.ProtocolBase protocol)
		{ 
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_EatHero recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_EatHero();
			recvparam.Unpack(protocol.Data);

			if (recvparam.cResultType == 1 || recvparam.cResultType == 2)
			{
				GData.PlayerParams.SetAccResData(recvparam.accResData);
				GData.PlayerParams.SetPointsData(recvparam.pointsData);
                // Each consumed hero uid is removed from the local hero dictionary so the lists
                // drop them before the UI refresh below.
                foreach (long targetID in recvparam.removeHeroUID)
				    GData.PlayerParams.m_HeroDatas.Remove(targetID);

				if (MainScreen.self.m_MeltingPotWnd != null && MainScreen.self.m_MeltingPotWnd.gameObject.activeInHierarchy)
					MainScreen.self.m_MeltingPotWnd.AfterM2C_EatHero(recvparam.nExp);

				ReFreshUIData();

				// When the new-hand window has a group, the daily exchange flag is unset and group
				// entry 1 has uGroup 39, nothing is shown; this branch keeps the fusion guide
				// below from being triggered then.
				if (NewHandWnd.m_Self != null && NewHandWnd.m_Self.m_Group != null && !GData.PlayerParams.CheckNewHandFlag(TELRELIN.Network.Protocols.GameClient.GameServer.PlayerDBData.NEW_HAND_FLAG.DAY_FIRST_ENTER_EXCHANGE)
					&& NewHandWnd.m_Self.m_Group[1].uGroup == 39)
				{
				}
				else if (!GData.PlayerParams.CheckNewHandFlag(TELRELIN.Network.Protocols.GameClient.GameServer.PlayerDBData.NEW_HAND_FLAG.HERO_EXCHANGE_FUSION))
				{
					// The fusion guide is shown only while its new-hand flag is still unset.
					NewHandWnd.ShowNewHand(25u);
				}

				GData.PlayerParams.CheckHeroFullTip();

				// Raises the quest update flag after the hero list has changed.
				MainScreen.self.m_bUpdateQuestData = true;
			}
			else if (recvparam.cResultType == 7)
			{
				SendNote(1169u);
			}
			else if (recvparam.cResultType == 3)
			{
				SendNote(1214u);
			}
			else if (recvparam.cResultType == 4)
			{
				// Code 4 opens the charge path instead of a note.
				GoToChargePoint();
			}
			else if (recvparam.cResultType == 6)
			{
				SendNote(1134u);
			}
			else if (recvparam.cResultType == 5)
			{
				SendNote(1135u);
			}
		}

		/// <summary>
		/// Reply to a hero rank-up; cType 0 is success and the other codes map to notes.
		/// </summary>
		public void M2C_RankUp(TELRELIN.Network.ProtocolBase ptl)
		{ 
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_RankUp recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_RankUp();
			recvparam.Unpack(ptl.Data);

			if (recvparam.cType == 0)
			{
				GData.PlayerParams.SetAccResData(recvparam.accResData);
				GData.PlayerParams.LoadItemData(recvparam.itemData);
				GData.PlayerParams.m_ReloadItem = true;
				// Items are fully reloaded and m_ReloadItem raised before the single hero is
				// updated and the UI refreshed.
				GData.PlayerParams.UpdateHeroData(new TELRELIN.Network.Protocols.GameClient.GameServer.DB_HERO_DATA[] { recvparam.HeroDBdata });
				ReFreshUIData();

				if (GeneralWnd<HeroRankUpWnd>.m_Self != null && GeneralWnd<HeroRankUpWnd>.m_Self.gameObject.activeInHierarchy)
					GeneralWnd<HeroRankUpWnd>.m_Self.AfterM2C_RankUp(recvparam.HeroDBdata);
			}
			else if (recvparam.cType == 4)
			{
				SendNote(1138u);
			}
			else if (recvparam.cType == 2)
			{
				SendNote(1139u);
			}
			else if (recvparam.cType == 1)
			{
				SendNote(1214u);
			}
			else if (recvparam.cType == 3)
			{
				SendNote(1129u);
			}
		}

		/// <summary>
		/// Same flow and codes as M2C_RankUp, including the same window callback, but items are
		/// merged with UpdateItem and m_ReloadItem is not raised.
		/// </summary>
		public void M2C_BlessRankUp(TELRELIN.Network.ProtocolBase ptl)
		{ 
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_BlessRankUp recvparam = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_BlessRankUp();
			recvparam.Unpack(ptl.Data);

			if (recvparam.cType == 0)
			{
				GData.PlayerParams.SetAccResData(recvparam.accResData);
				GData.PlayerParams.UpdateItem(recvparam.itemData);
				GData.PlayerParams.UpdateHeroData(new TELRELIN.Network.Protocols.GameClient.GameServer.DB_HERO_DATA[] { recvparam.HeroDBdata });
				ReFreshUIData();

				if (GeneralWnd<HeroRankUpWnd>.m_Self != null && GeneralWnd<HeroRankUpWnd>.m_Self.gameObject.activeInHierarchy)
					GeneralWnd<HeroRankUpWnd>.m_Self.AfterM2C_RankUp(recvparam.HeroDBdata);
			}
			else if (recvparam.cType == 4)
			{
				SendNote(1138u);
			}
			else if (recvparam.cType == 2)
			{
				SendNote(1139u);
			}
			else if (recvparam.cType == 1)
			{
				SendNote(1214u);
			}
			else if (recvparam.cType == 3)
			{
				SendNote(1129u);
			}
		}

		/// <summary>
		/// Reply to combining or refining items; cType 0 and 1 are the only codes that change
		/// stored data.
		/// </summary>
		public void M2C_CombineItemFunc(TELRELIN.Network.ProtocolBase ptl)
		{
			TELRELIN.Network.Protocols.GameClient.GameServer.M2C_CombineItem param = new TELRELIN.Network.Protocols.GameClient.GameServer.M2C_CombineItem();
			param.Unpack(ptl.Data);

			// The success note is sent first, then stores are updated and the UI refreshed before
			// the window changes mode.
			if (param.cType == 0)//合成成功
			{
				SendNote(8652);
				GData.PlayerParams.SetAccResData(param.accResData);
				GData.PlayerParams.LoadItemData(param.itemData);
				GData.PlayerParams.m_ReloadItem = true;
				ReFreshUIData();

				// Switches the combine window back to main screen mode and registers the back-key
				// pairing of main and combine windows.
				GeneralWnd<CombineWnd>.m_Self.ChangeCombinType(CombineWnd.CombineType.MAINSCREEN);
				MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.MAIN_WND, BackKeys.BackBtnType.COMBINE_WND);
			}
			else if (param.cType == 3)//物品不存在
			{
				SendNote(8651);
			}
			else if (param.cType == 4)//材料不匹配
			{
				SendNote(8648);
			}
			else if (param.cType == 2)//材料不足
			{
				SendNote(8650);
			}
			else if (param.cType == 5)//道具格不足
			{
				SendNote(8617);
			}
			else if (param.cType == 6)//相同专属英雄合成成功
			{
				SendNote(8657);
			}
			else if (param.cType == 8)//专属英雄合成目标装备数量超过上限
			{
				SendNote(8656);
			}
			else if (param.cType == 1)//精练成功
			{
				// Refining keeps the window in its mode and only reloads its item data after the
				// stores change.
				SendNote(8649);
				GData.PlayerParams.SetAccResData(param.accResData);
				GData.PlayerParams.LoadItemData(param.itemData);
				GData.PlayerParams.m_ReloadItem = true;
				ReFreshUIData();
				GeneralWnd<CombineWnd>.m_Self.UpdateItemData();
			}
		}

		/// <summary>
		/// Takes an already unpacked reply; on success the challenge and points stores are updated
		/// before the UI refresh.
		/// </summary>
		public void M2C_BuyStoryBFunc(TELRELIN.Network.Protocols.GameClient.GameServer.M2C_BuyStoryB recvparam)
		{
			if (recvparam.cResult == 0)
			{
				GData.PlayerParams.UpdateChallengeData(recvparam.aChallengeData);
				GData.PlayerParams.SetPointsData(recvparam.cPointsData);
				ReFreshUIData();
				if (GeneralWnd<ChallengeWnd>.m_Self != null)
				{
					// The window's own challenge field is overwritten with the reply data before
					// its map objects are reset, so the reset reads the new data.
					GeneralWnd<ChallengeWnd>.m_Self.m_ChallengeData = recvparam.aChallengeData;
					GeneralWnd<ChallengeWnd>.m_Self.ResetBMapObj();
				}
				SendNote(10618u);
			}
			else if (recvparam.cResult == 1)
			{
				//金币不足
				SendNote(4312u);
			}
			else if (recvparam.cResult == 2)
			{
				//钻石不足
				SendNote(1216u);
			}
		}

		/// <summary>
		/// Two separate checks: result 0 stores boss fight data before telling the battle window
		/// the boss is open, 2 reports it closed, and any other value changes nothing.
		/// </summary>
		public void M2C_CheckBossOpenFunc(TELRELIN.Network.Protocols.GameClient.GameServer.M2C_CheckBossOpen recvparam)
		{
			if (recvparam.cResult == 0)
			{
				GData.PlayerParams.m_DBBossFightData = recvparam.bossdata;
				MainScreen.self.m_BattleWnd.BossIsOpen();
			}
			if (recvparam.cResult == 2)
			{
				MainScreen.self.m_BattleWnd.BossNotOpen();
			}
		}

		/// <summary>
		/// Passes the received challenge list straight into the player store, with no result check
		/// or UI refresh.
		/// </summary>
		public void M2C_LoadChallengeDataFunc(TELRELIN.Network.Protocols.GameClient.GameServer.M2C_LoadChallengeData recvparam)
		{
			GData.PlayerParams.LoadChallengeData(recvparam.aChallenges);
		}
	}
}
