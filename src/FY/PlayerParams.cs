/*
 * Holds the player's state as the server sends it, and answers the screens' questions from it.
 * Full loads either replace a keyed dictionary through Reload or swap an array. Updates write one
 * entry by its key, so the next full load wipes any earlier update. SetAccResData and
 * SetPointsData keep the latest packets and copy their currencies into m_SelfData, so each getter
 * reads one or the other. Server time, AP recovery and the daily gift month all rest on the clock
 * offset taken at the last SetAccResData. Purchases not yet credited are mirrored in PlayerPrefs
 * under a key built from the login id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace FY
{
    /// <summary>
    /// The player's data as the server sends it, and the rules the screens ask of it.
    /// GData.PlayerParams is the one instance.
    /// </summary>
    public class PlayerParams
    {
        /// <summary>One AP comes back every five minutes of server time.</summary>
        const long AP_RECOVER_TICKS = 5 * TimeSpan.TicksPerMinute;

        /// <summary>
        /// LoadSelfData replaces this object whole. SetAccResData, SetPointsData and
        /// UpdateDailyGift then write single fields into whichever object is current, so a later
        /// LoadSelfData drops those copies until the next packets arrive.
        /// </summary>
        public PlayerDBData m_SelfData = new PlayerDBData();
        public bool m_ReloadItem;
        public long m_lSystemSwitch;
        public string m_SecretAccount;

        /// <summary>
        /// Keyed by unique id, so several stacks can share one uXID; that is why GetItemNum sums
        /// over all values and FindItem returns only one match.
        /// </summary>
        public Dictionary<long, DB_ITEM_DATA> m_ItemDatas = new Dictionary<long, DB_ITEM_DATA>();
        /// <summary>
        /// Keyed by lUniqID; its Count is what IsHeroFull compares against the limit.
        /// </summary>
        public Dictionary<long, DB_HERO_DATA> m_HeroDatas = new Dictionary<long, DB_HERO_DATA>();
        /// <summary>
        /// Keyed by uPic_XID, so a feeling belongs to a picture id rather than to one hero
        /// instance.
        /// </summary>
        public Dictionary<uint, DB_HERO_FEELING> m_HeroFeelings = new Dictionary<uint, DB_HERO_FEELING>();
        public uint[] m_LogHeros = new uint[0];
        /// <summary>
        /// Kept as a List so IsLogHeroPicID can test membership with Contains.
        /// </summary>
        public List<uint> m_LogHeroPicIDs = new List<uint>();
        public uint[] m_LogEquips = new uint[0];
        public long[] m_Party = new long[0];
        public DB_ITEM_DATA[] FirstKillRewardItems = new DB_ITEM_DATA[0];

        /// <summary>
        /// Holds entries of every status, keyed by dbFriendData.lFAid, so the friend counts filter
        /// by uStatus rather than using Count.
        /// </summary>
        public Dictionary<long, CLIENT_FRIEND_DATA> m_FriendDatas = new Dictionary<long, CLIENT_FRIEND_DATA>();
        public Dictionary<long, CLIENT_FRIEND_DATA> m_RandomFriendDatas = new Dictionary<long, CLIENT_FRIEND_DATA>();
        public long lNextUpdateRandomFriendTime;

        public DB_QUEST_DATA[] m_QuestDatas = new DB_QUEST_DATA[0];
        public DB_BKEVENT_DATA[] m_BKEventDatas = new DB_BKEVENT_DATA[0];
        public Dictionary<uint, DB_ACHIEVEMENT_DATA> m_AchievementDatas = new Dictionary<uint, DB_ACHIEVEMENT_DATA>();
        public Dictionary<uint, DB_EVENTBOOK_DATA> m_EventBookDatas = new Dictionary<uint, DB_EVENTBOOK_DATA>();
        public Dictionary<uint, DB_MAP_DATA> m_MapDatas = new Dictionary<uint, DB_MAP_DATA>();
        public Dictionary<uint, DB_CHALLENGE_DATA> m_ChallengeDatas = new Dictionary<uint, DB_CHALLENGE_DATA>();
        public Dictionary<byte, DB_ADVANTURE_DATA> m_AdvantureDatas = new Dictionary<byte, DB_ADVANTURE_DATA>();
        public List<DB_SPMAP_DATA> m_SpecialMapData = new List<DB_SPMAP_DATA>();
        public List<DB_ACTIVITYMAP_DATA> m_ActivityDatas = new List<DB_ACTIVITYMAP_DATA>();
        public uint m_LastChallengeMapID;
        public bool m_LastChallengeWin;
        public bool m_LastChallengeFirstWin;

        /// <summary>
        /// ReplaceTech keeps one entry for the line it adds, while LoadTechData takes the list
        /// exactly as sent.
        /// </summary>
        public List<DB_TECH_DATA> m_TechDatas = new List<DB_TECH_DATA>();
        public DB_GTECH_DATA[] m_GTechDatas = new DB_GTECH_DATA[0];
        public DB_GUILD_DATA m_GuildInfo;
        public DB_GUILD_MEMBER_DATA m_GuildMyInfo;

        /// <summary>
        /// Keyed by uShopProductID; GetShopItemNum reads uBuyNum from it and gives 0 for a product
        /// with no entry.
        /// </summary>
        public Dictionary<uint, DB_SHOP_ITEM_DATA> m_ShopDatas = new Dictionary<uint, DB_SHOP_ITEM_DATA>();
        public List<DB_SHOP_ITEM_DATA> m_MySpecialProductData = new List<DB_SHOP_ITEM_DATA>();
        public DB_SHOP_FLAG_DATA m_DBShopFlag;
        public DB_EVENTSHOPSCHEDULE_DATA m_EventShopSchedule;
        public DB_ACCCHARGE_DATA[] m_AccChargeDatas = new DB_ACCCHARGE_DATA[0];
        public DB_SHOPPINGCHARGE_DATA[] m_ShoppingChargeDatas = new DB_SHOPPINGCHARGE_DATA[0];
        public DB_SALEPOINT_DATA[] m_SalePointDatas = new DB_SALEPOINT_DATA[0];
        public DB_CHVIPBOUNS_DATA m_CHVIPBounsData;
        public DB_FBSHARE_DATA m_FbshareData;
        public DB_ANNOUNCE_DATA[] m_Announces = new DB_ANNOUNCE_DATA[0];
        public DB_PEACH_CLIENT_DATA m_PeachClientData;
        /// <summary>Store purchases the server has not credited yet, by the store's token; kept in PlayerPrefs for each login.</summary>
        public Dictionary<string, BuyPointWnd.BuyPointData> m_UnCashData = new Dictionary<string, BuyPointWnd.BuyPointData>();

        public DB_DAILYGIFT_DATA m_DailyGiftData;
        public DB_DAILYGIFT_SCHEDULE[] m_SpecialDailySchedule = new DB_DAILYGIFT_SCHEDULE[0];
        public DB_DAILYGIFT_SCHEDULE[] m_NewHandDailySchedule = new DB_DAILYGIFT_SCHEDULE[0];
        public List<DB_DRAWCARD_TIMES_DATA> m_DrawCardGiftTimes = new List<DB_DRAWCARD_TIMES_DATA>();

        public DB_BOSSFIGHT_DATA m_DBBossFightData;
        public DB_BOSSFIGHT_SCHEDULE_DATA m_DBBossSchedule;
        public DB_BOSSFIGHT_SUPPORT_DATA m_BossGuildSupportData;
        public DB_BOSSFIGHT_SUPPORT_DATA m_BossFriendSupportData;
        public DB_BOSSFIGHT_REPORT_DATA m_BossReportData;
        public DB_HITWALL_DATA m_HitWallData;
        public DB_HITWALL_SCHEDULE_DATA m_HitWallSchedule;
        public DB_IMMEDIATE_DATA m_ImmediateData;
        public DB_IMMEDIATE_SCHEDULE_DATA m_ImmediateSchedule;
        public DB_POINTCOLLECTION_DATA m_MyPointCollectionData;
        public DB_PVP_DATA m_MyPvPBattleData = new DB_PVP_DATA();
        public DB_PVE_DATA m_MyPvEBattleData = new DB_PVE_DATA();
        public DB_PVP_DATA[] m_PvPBattleDefenders = new DB_PVP_DATA[0];
        public M2C_GetBetFighterData m_CasinoBackupData;

        /// <summary>
        /// Kept for the fields that m_SelfData has no copy of: AP, lAPTime, the AP limit, the hero
        /// and item extra slots and the melting pot maximum.
        /// </summary>
        M2C_AccResData m_AccResData = new M2C_AccResData();
        /// <summary>
        /// Only its nVIPLevel is read back here; the point counts are read through m_SelfData.
        /// </summary>
        M2C_PointsData m_PointsData = new M2C_PointsData();
        /// <summary>
        /// Server ticks minus local ticks at the last SetAccResData. It stays 0 until then, so
        /// GetServerTimeTicks returns the plain local clock.
        /// </summary>
        long m_lServerTimeOffset;
        /// <summary>
        /// Starts at 0, so the first CanClickBtn always passes because the current tick count is
        /// far larger than any wait.
        /// </summary>
        long m_lLastClickTime;

        public static PlayerParams Instance() { return GData.PlayerParams; }

        #region Player
        public void LoadSelfData(PlayerDBData data) { m_SelfData = data; }

        /// <summary>The account's resources: the currencies and level go into m_SelfData, and
        /// the clock is set to the server's.</summary>
        public void SetAccResData(M2C_AccResData data)
        {
            m_AccResData = data;
            m_SelfData.nLevel = data.nLevel;
            m_SelfData.nMoney = data.nMoney;
            m_SelfData.nLink = data.nLink;
            m_SelfData.nCharms = data.nCharms;
            m_SelfData.nCasinoCoin = data.nCasinoCoin;
            m_SelfData.nMeltingPotExp = data.nMeltingPotExp;
            m_SelfData.nRecyclingPoint = data.nRecyclingPoint;
            // The offset is taken against DateTime.Now, which is local time, so GetServerTimeTicks
            // must add it to DateTime.Now too. If the server reads 1,000 ticks ahead, the offset
            // is 1,000.
            m_lServerTimeOffset = data.lServerTime - DateTime.Now.Ticks;
        }

        public bool SetAccResDataAndReturnIsLvUp(M2C_AccResData data)
        {
            // Read before SetAccResData overwrites nLevel. A level that stays the same or drops
            // returns false.
            int nOldLevel = m_SelfData.nLevel;
            SetAccResData(data);
            return m_SelfData.nLevel > nOldLevel;
        }

        public void SetPointsData(M2C_PointsData data)
        {
            m_PointsData = data;
            m_SelfData.nPoints = data.nPoints;
            m_SelfData.nFreePoints = data.nFreePoints;
        }

        /// <summary>Paid and free points together.</summary>
        public int GetPoints() { return m_SelfData.nPoints + m_SelfData.nFreePoints; }

        public int GetVIPLevel() { return m_PointsData.nVIPLevel; }

        public int GetMaxMelitingPotExp() { return m_AccResData.nMaxMeltingPotExp; }

        public int GetInteractive() { return m_SelfData.nInteractive; }

        /// <summary>Flags are bits of lFlag, numbered by NEW_HAND_FLAG.</summary>
        public bool CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG flag)
        {
            // For example, flag 3 gives mask 1L << 3 = 8. Shifting a long keeps flags up to 63
            // inside the mask.
            return (m_SelfData.lFlag & (1L << (int)flag)) != 0;
        }

        /// <summary>Switches are bits of m_lSystemSwitch, numbered by SYSTEM_SWITCH_FLAG.</summary>
        public bool CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG flag)
        {
            return (m_lSystemSwitch & (1L << (int)flag)) != 0;
        }

        /// <summary>The local clock moved by how far the server's clock was ahead of it at the
        /// last SetAccResData.</summary>
        public long GetServerTimeTicks() { return DateTime.Now.Ticks + m_lServerTimeOffset; }

        public int GetApLimit() { return m_AccResData.nAPLimit; }

        /// <summary>
        /// AP at <paramref name="lNow"/>: the AP the server counted at lAPTime, plus one for every
        /// AP_RECOVER_TICKS since, up to <paramref name="nLimit"/>. AP already at or over the limit
        /// stays as it is.
        /// </summary>
        public int GetAP(long lNow, int nLimit)
        {
            int nAP = m_AccResData.nAP;
            // AP at or above the limit comes back whole rather than clamped down to nLimit.
            if (nAP >= nLimit)
            {
                return nAP;
            }
            // Integer division drops any part of an interval. With nAP 10, nLimit 50 and 17
            // minutes since lAPTime, the sum is 10 + 3 = 13. With nAP 48, the result is capped at
            // 50.
            return (int)Math.Min(nLimit, nAP + (lNow - m_AccResData.lAPTime) / AP_RECOVER_TICKS);
        }

        /// <summary>False when the last accepted click was less than <paramref name="nSeconds"/>
        /// seconds ago.</summary>
        public bool CanClickBtn(int nSeconds)
        {
            long lNow = DateTime.Now.Ticks;
            // nSeconds is multiplied into a long. For 2 seconds the window is 20,000,000 ticks.
            if (lNow - m_lLastClickTime < nSeconds * TimeSpan.TicksPerSecond)
            {
                return false;
            }
            // Only an accepted click moves the stamp, so refused clicks do not extend the wait.
            m_lLastClickTime = lNow;
            return true;
        }
        #endregion

        /// <summary>Replaces a keyed list with what the server sent.</summary>
        static void Reload<K, T>(Dictionary<K, T> list, T[] datas, Func<T, K> key)
        {
            // Clearing first drops entries that are missing from the new data. When two entries
            // share a key, the later one wins.
            list.Clear();
            foreach (T data in datas)
            {
                list[key(data)] = data;
            }
        }

        #region Heroes
        public void LoadHeroData(DB_HERO_DATA[] datas) { Reload(m_HeroDatas, datas, data => data.lUniqID); }

        public void UpdateHeroData(DB_HERO_DATA[] datas)
        {
            foreach (DB_HERO_DATA data in datas)
            {
                // Adds or overwrites by lUniqID; heroes absent from datas are kept.
                m_HeroDatas[data.lUniqID] = data;
            }
        }

        public void DeleteHeroData(long[] lUniqIDs)
        {
            foreach (long lUniqID in lUniqIDs)
            {
                // Removing an id that is not present does nothing.
                m_HeroDatas.Remove(lUniqID);
            }
        }

        public DB_HERO_DATA GetHeroDataBylUniqID(long lUniqID)
        {
            DB_HERO_DATA data;
            // TryGetValue leaves data null for an unknown id, so callers get null.
            m_HeroDatas.TryGetValue(lUniqID, out data);
            return data;
        }

        public int GetHeroPlusLimit() { return m_AccResData.nHeroPlusLimit; }

        /// <summary>The regional base, 100 in JP and 30 elsewhere, plus the player's extra slots.</summary>
        public int GetHeroLimit() { return (GData.CheckCountry_JP() ? 100 : 30) + GetHeroPlusLimit(); }

        /// <summary>True when <paramref name="uAddNum"/> more heroes would not fit.</summary>
        public bool IsHeroFull(uint uAddNum) { return m_HeroDatas.Count + uAddNum > GetHeroLimit(); }

        /// <summary>
        /// Checks for one more hero. With 30 heroes and a limit of 30, 30 + 1 &gt; 30 returns true;
        /// with 29 heroes it returns false.
        /// </summary>
        public bool IsHeroFull() { return IsHeroFull(1); }

        public bool CheckHeroFullTip()
        {
            bool bFull = IsHeroFull();
            // The alert appears only when the list is full. Callers just use the returned bool to
            // stop.
            if (bFull) AlertWnd.Create(GData.m_MainPanel.transform, new UnityEngine.Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(4918));
            return bFull;
        }

        public void LoadLogHero(uint[] uXIDs) { m_LogHeros = uXIDs; }

        /// <summary>
        /// Copied into a List for IsLogHeroPicID's Contains.
        /// </summary>
        public void LoadLogHeroPicID(uint[] uPicIDs) { m_LogHeroPicIDs = new List<uint>(uPicIDs); }

        public bool IsLogHeroPicID(uint uPicID) { return m_LogHeroPicIDs.Contains(uPicID); }

        public void LoadLogEquip(uint[] uXIDs) { m_LogEquips = uXIDs; }

        public void LoadParty(long[] lUniqIDs) { m_Party = lUniqIDs; }

        public void LoadHeroFeeling(DB_HERO_FEELING[] datas) { Reload(m_HeroFeelings, datas, data => data.uPic_XID); }

        public void UpdateHeroFeeling(DB_HERO_FEELING data) { m_HeroFeelings[data.uPic_XID] = data; }

        /// <summary>"ResDATA/MERC/{folder}/": the folder is the hero group's id, or its
        /// awake_pic_id when awakened.</summary>
        public string GetTalkCharaPic(uint uGroupID, bool bAwake)
        {
            // An awakened hero uses the group's pAwakePicID string; otherwise the group id is
            // written as a number.
            string pFolder = bAwake ? _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(uGroupID).pAwakePicID : uGroupID.ToString();
            // For example, group 12 not awakened gives "ResDATA/MERC/12/".
            return string.Format("{0}/", "ResDATA/MERC/" + pFolder);
        }

        /// <summary>
        /// Maps the hero id to its group through _HERODATA_.uPicid before building the path.
        /// </summary>
        public string GetCharaPic(uint uXID, bool bAwake) { return GetTalkCharaPic(HeroGroupID(uXID), bAwake); }

        /// <summary>
        /// The boss's uPicID serves directly as the group id, and any nonzero cAwaken counts as
        /// awakened.
        /// </summary>
        public string GetCharaPic(_ADDENDUMBOSSDATA_ data) { return GetTalkCharaPic(data.uPicID, data.cAwaken != 0); }

        public string GetCharaSDPicID(uint uXID, bool bAwake)
        {
            _HEROGROUPDATA_ group = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(HeroGroupID(uXID));
            // The non-awakened SD picture is the group's numeric uSDPicID turned into text.
            return bAwake ? group.pAwakePicID : group.uSDPicID.ToString();
        }

        public string GetCharaPath(uint uXID, bool bAwake)
        {
            _HEROGROUPDATA_ group = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(HeroGroupID(uXID));
            return bAwake ? group.pAwakePicPath : group.pPicPath;
        }

        /// <summary>
        /// Shared by GetCharaPic, GetCharaSDPicID and GetCharaPath to turn a hero id into its
        /// picture group.
        /// </summary>
        static uint HeroGroupID(uint uXID) { return _GAMEDATA_<uint, _HERODATA_>.GetData(uXID).uPicid; }
        #endregion

        #region Items
        public void LoadItemData(DB_ITEM_DATA[] datas) { Reload(m_ItemDatas, datas, data => data.lUniqID); }

        /// <summary>Stores one item; an item whose count reached 0 leaves the bag.</summary>
        public void UpdateItem(DB_ITEM_DATA data)
        {
            // A zero count removes the stack, so the bag holds only stacks with a positive count
            // and IsItemFull counts only those.
            if (data.uNum == 0)
            {
                m_ItemDatas.Remove(data.lUniqID);
            }
            else
            {
                m_ItemDatas[data.lUniqID] = data;
            }
        }

        /// <summary>The count of item <paramref name="uXID"/> over all its stacks.</summary>
        public uint GetItemNum(uint uXID)
        {
            // Starts at 0, so an item the player lacks returns 0. For example, stacks of 5 and 3
            // of one uXID give 8.
            uint uNum = 0;
            foreach (DB_ITEM_DATA data in m_ItemDatas.Values)
            {
                if (data.uXID == uXID)
                {
                    uNum += data.uNum;
                }
            }
            return uNum;
        }

        public DB_ITEM_DATA FindItem(uint uXID)
        {
            foreach (DB_ITEM_DATA data in m_ItemDatas.Values)
            {
                if (data.uXID == uXID)
                {
                    // Returns the first stack in dictionary enumeration order, which is not a
                    // defined order when several stacks match.
                    return data;
                }
            }
            return null;
        }

        public int GetItemPlusLimit() { return m_AccResData.nItemPlusLimit; }

        /// <summary>The regional base, 50 in JP and 30 elsewhere, plus the player's extra slots.</summary>
        public int GetItemLimit() { return (GData.CheckCountry_JP() ? 50 : 30) + GetItemPlusLimit(); }

        /// <summary>True when <paramref name="uAddNum"/> more stacks would not fit.</summary>
        public bool IsItemFull(uint uAddNum) { return m_ItemDatas.Count + uAddNum > GetItemLimit(); }

        /// <summary>
        /// Checks for one more stack against GetItemLimit, in the same way as IsHeroFull.
        /// </summary>
        public bool IsItemFull() { return IsItemFull(1); }

        public bool CheckItemFullTip()
        {
            bool bFull = IsItemFull();
            // Same pattern as CheckHeroFullTip, with its own alert string.
            if (bFull) AlertWnd.Create(GData.m_MainPanel.transform, new UnityEngine.Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(4917));
            return bFull;
        }

        /// <summary>Times the hero list was widened by item: purchases of special product 202.</summary>
        public uint GetItemAddHeroLimit() { return GetShopItemNum(202); }

        /// <summary>Times the bag was widened by item: purchases of special product 212.</summary>
        public uint GetItemAddItemLimit() { return GetShopItemNum(212); }
        #endregion

        #region Shop and gifts
        public void LoadShopData(DB_SHOP_ITEM_DATA[] datas) { Reload(m_ShopDatas, datas, data => data.uShopProductID); }

        /// <summary>How many of product <paramref name="uProductID"/> the player has bought.</summary>
        public uint GetShopItemNum(uint uProductID)
        {
            DB_SHOP_ITEM_DATA data;
            // A product never stored counts as 0 bought.
            return m_ShopDatas.TryGetValue(uProductID, out data) ? data.uBuyNum : 0;
        }

        public DB_SHOP_ITEM_DATA GetSpecialProduct(uint uProductID)
        {
            // List.Find returns null when the player has no such special product.
            return m_MySpecialProductData.Find(data => data.uShopProductID == uProductID);
        }

        public void LoadAccChargeData(DB_ACCCHARGE_DATA[] datas) { m_AccChargeDatas = datas; }

        public void LoadShoppingChargeData(DB_SHOPPINGCHARGE_DATA[] datas) { m_ShoppingChargeDatas = datas; }

        public void LoadSalePointData(DB_SALEPOINT_DATA[] datas) { m_SalePointDatas = datas; }

        /// <summary>This month's daily gift (_SPECIALITEMDATA_ id): the month of server time, 1 to 12.</summary>
        public uint GetDailyGiftIDByMonth() { return (uint)new DateTime(GetServerTimeTicks()).Month; }

        public void UpdateDailyGift(M2C_GetDailyGift data)
        {
            m_DailyGiftData = data.aDailyGiftData;
            m_SelfData.lDailyGiftTime = data.aDailyGiftData.lDailyGiftTime;
            // The count is narrowed to a byte when copied into m_SelfData.
            m_SelfData.cDailyGiftCount = (byte)data.aDailyGiftData.iDailyGiftCount;
        }

        /// <summary>
        /// Built from the login id, so two accounts on one device keep separate lists.
        /// </summary>
        string UnCashDataKey() { return "UnCashData" + m_SelfData.login_id; }

        /// <summary>The purchases not credited yet, as UpdateUnCashData saved them: a line each, product and token.</summary>
        public void LoadUnCashData()
        {
            m_UnCashData.Clear();
            // Empty lines are dropped, so a missing or empty preference loads no purchases.
            foreach (string line in UnityEngine.PlayerPrefs.GetString(UnCashDataKey()).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split('\t');
                // Each line is split at the tab into product and token, and the token is the key,
                // so a repeated token keeps its last line.
                m_UnCashData[parts[1]] = new BuyPointWnd.BuyPointData { pProduct = parts[0], pToken = parts[1] };
            }
        }

        public void UpdateUnCashData(List<BuyPointWnd.BuyPointData> datas)
        {
            // Tokens must be unique: ToDictionary throws ArgumentException on a repeat, and then
            // nothing is written to PlayerPrefs.
            m_UnCashData = datas.ToDictionary(data => data.pToken);
            // Writes the format LoadUnCashData reads: one line per purchase, with the product, a
            // tab, then the token.
            UnityEngine.PlayerPrefs.SetString(UnCashDataKey(), string.Join("\n", datas.Select(data => data.pProduct + "\t" + data.pToken)));
            // Flushes the preferences at once rather than waiting for the application to quit.
            UnityEngine.PlayerPrefs.Save();
        }

        public void LoadNewHandDailySchedule(DB_DAILYGIFT_SCHEDULE[] datas) { m_NewHandDailySchedule = datas; }

        public void LoadDrawCardGiftTimes(DB_DRAWCARD_TIMES_DATA[] datas) { m_DrawCardGiftTimes = new List<DB_DRAWCARD_TIMES_DATA>(datas); }

        public void LoadAnnounce(DB_ANNOUNCE_DATA[] datas) { m_Announces = datas; }

        public void LoadPeachClientData(DB_PEACH_CLIENT_DATA data) { m_PeachClientData = data; }
        #endregion

        #region Friends
        /// <summary>
        /// Keyed by dbFriendData.lFAid, the same key UpdaFriendData writes.
        /// </summary>
        public void LoadFriendData(CLIENT_FRIEND_DATA[] datas) { Reload(m_FriendDatas, datas, data => data.dbFriendData.lFAid); }

        public void UpdaFriendData(CLIENT_FRIEND_DATA data) { m_FriendDatas[data.dbFriendData.lFAid] = data; }

        int CountFriends(FRIEND_STATUS_DEFINE_ status)
        {
            // Counts only entries whose uStatus equals the given status exactly.
            int nCount = 0;
            foreach (CLIENT_FRIEND_DATA data in m_FriendDatas.Values)
            {
                if (data.dbFriendData.uStatus == (uint)status)
                {
                    nCount++;
                }
            }
            return nCount;
        }

        /// <summary>Friend requests waiting for the player's answer.</summary>
        public int GetUnacceptFriendCount() { return CountFriends(FRIEND_STATUS_DEFINE_._UNACCEPT_FRIEND_); }

        /// <summary>Friends the player can still push for AP.</summary>
        public int GetFriendCanPushCount() { return CountFriends(FRIEND_STATUS_DEFINE_._FRIEND_); }

        /// <summary>The menu's info button shows a hint while friend requests wait.</summary>
        public bool ShowHintForMenuInfoBtn() { return GetUnacceptFriendCount() > 0; }
        #endregion

        #region Quests and maps
        public void LoadQuestData(DB_QUEST_DATA[] datas) { m_QuestDatas = datas; }

        public void LoadBKEvent(DB_BKEVENT_DATA[] datas) { m_BKEventDatas = datas; }

        public void LoadAchievementData(DB_ACHIEVEMENT_DATA[] datas) { Reload(m_AchievementDatas, datas, data => data.XID); }

        public void UpdateAchievement(DB_ACHIEVEMENT_DATA data) { m_AchievementDatas[data.XID] = data; }

        public void LoadEventBookData(DB_EVENTBOOK_DATA[] datas) { Reload(m_EventBookDatas, datas, data => data.uXID); }

        public void UpdateEvent(DB_EVENTBOOK_DATA data) { m_EventBookDatas[data.uXID] = data; }

        public void LoadMapData(DB_MAP_DATA[] datas) { Reload(m_MapDatas, datas, data => data.uMapID); }

        public void UpdateMap(DB_MAP_DATA data) { m_MapDatas[data.uMapID] = data; }

        public void LoadChallengeData(DB_CHALLENGE_DATA[] datas) { Reload(m_ChallengeDatas, datas, data => data.uSpMapID); }

        public void UpdateChallengeData(DB_CHALLENGE_DATA data) { m_ChallengeDatas[data.uSpMapID] = data; }

        public void LoadAdvantureData(DB_ADVANTURE_DATA[] datas) { Reload(m_AdvantureDatas, datas, data => data.cAdvantureIndex); }

        public void UpdateAdvanture(DB_ADVANTURE_DATA data) { m_AdvantureDatas[data.cAdvantureIndex] = data; }
        #endregion

        #region Techs and guild
        /// <summary>Techs of one line have consecutive ids from the line's Lv1 id.</summary>
        static uint TechLine(uint uTechID)
        {
            _WORKSHOPDATA_ tech = _GAMEDATA_<uint, _WORKSHOPDATA_>.GetData(uTechID);
            // Subtracting the level from the id gives the line's Lv1 id: tech 103 at level 3 gives
            // 103 + 1 - 3 = 101. An id missing from the table is treated as its own line.
            return tech == null ? uTechID : uTechID + 1 - tech.cLv;
        }

        public void LoadTechData(DB_TECH_DATA[] datas) { m_TechDatas = new List<DB_TECH_DATA>(datas); }

        /// <summary>The highest learned tech of line <paramref name="uLine"/>, 0 when none.</summary>
        public uint GetMaxLevelTechID(uint uLine)
        {
            // Returns 0 when the player has learned no tech of the line, because any learned id is
            // greater.
            uint uMax = 0;
            foreach (DB_TECH_DATA data in m_TechDatas)
            {
                if (TechLine(data.uTechID) == uLine && data.uTechID > uMax)
                {
                    uMax = data.uTechID;
                }
            }
            return uMax;
        }

        public void RemoveTech(uint uTechID) { m_TechDatas.RemoveAll(data => data.uTechID == uTechID); }

        /// <summary>The learned tech takes the place of its line's lower level.</summary>
        public void ReplaceTech(DB_TECH_DATA tech)
        {
            uint uLine = TechLine(tech.uTechID);
            // Removes every tech of the line, including an entry with the same id, before adding
            // the new one, so the line ends up with one entry at the list's end.
            m_TechDatas.RemoveAll(data => TechLine(data.uTechID) == uLine);
            m_TechDatas.Add(tech);
        }

        /// <summary>
        /// Adding a research is the same as replacing the line's tech.
        /// </summary>
        public void AddTechResearch(DB_TECH_DATA tech) { ReplaceTech(tech); }

        /// <summary>The sum of the learned techs' values for effect <paramref name="uTactics"/>.</summary>
        public float GetTechAdd(uint uTactics)
        {
            float fValue;
            // The learned ids are passed as an array. TryGetValue leaves fValue at 0 when no
            // learned tech gives that effect.
            _WORKSHOPDATA_.GetTechBonus(m_TechDatas.ConvertAll(data => data.uTechID).ToArray()).TryGetValue(uTactics, out fValue);
            return fValue;
        }

        public void LoadGTechData(DB_GTECH_DATA[] datas) { m_GTechDatas = datas; }

        public void UpdateGuildInfo(DB_GUILD_DATA data) { m_GuildInfo = data; }

        public void UpdateGuildMyInfo(DB_GUILD_MEMBER_DATA data) { m_GuildMyInfo = data; }
        #endregion
    }
}
