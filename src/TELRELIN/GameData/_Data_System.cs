/*
 * Declares table-driven record types for quests, login greetings, main-story talk lines, hero
 * groups and titles, each deriving from _GAMEDATA_<T>. Each record fills its fields in field
 * initializers by calling the base's static getters with a column key and, for some keys, a
 * default value. _QUESTDATA_.Load passes a list of hashtables to the generic keyed loader, using
 * GetQuestKey to read the "id" column. It then rebuilds the static QuestTypeList index of open
 * quest IDs grouped by quest type. The talk and hero-group records split '@'- or '/'-delimited
 * strings into parallel arrays on demand, and the hero-group constructor fills in fallbacks for
 * values left at zero or empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
	/// <summary>
	/// クエストデータ
	/// 実績・開始時に受領するものを含む
	/// </summary>
	public class _QUESTDATA_ : _GAMEDATA_<_QUESTDATA_>
	{
		/// <summary>通貨系クエストID（始まり）</summary>
		public const uint VIP_CHARGE_QUEST_START = 100021;
		/// <summary>通貨系クエストID（個数）</summary>
		public const uint VIP_CHARGE_QUEST_NUM = 5;
		/// <summary>通貨系クエストID（対象額）</summary>
		public const uint VIP_CHARGE_TARGET = 1000;
		/// <summary>デイリーAPクエストのクエストID（始まり）</summary>
		public const uint DAILY_AP_QUEST_START = 100001;
		/// <summary>デイリーAPクエストのクエスト数</summary>
		public const uint DAILY_AP_QUEST_NUM = 10;
		/// <summary>
		/// 日課クエストのクエストID（先頭）
		/// </summary>
		public const uint DIARY_QUEST_START = 80001;
		/// <summary>
		/// アクティビティクエストのクエストID(先頭)
		/// </summary>
		public const uint ACTIVITY_QUEST_START = 80011;
		/// <summary>
		/// Declared as int while the start IDs are uint, so in C# an expression like
		/// ACTIVITY_QUEST_START + ACTIVITY_QUEST_NUM becomes a long unless it is cast.
		/// </summary>
		public const int ACTIVITY_QUEST_NUM = 4;

		public const int MAX_DIARY_RANDOM_QUEST = 5;
		public const int MAX_DIARY_RANDOM_ACTIVITY = 3;

		public const uint FB_INVITE_QUEST = 100050;
		
		public const uint FB_FRIENDS_QUEST = 100051;
		public const int MAX_FB_FRIENDS_QUEST = 5;

		//公開フラグ
		public byte cOpen = GetByte ("open");
		//クエスト系統
		public byte cType = GetByte ("type");
		public string pName = GetString ("name");
		public string pComment = GetString ("comment");
		public uint uEDTalk = GetUInt ("edtalk");
		public int iFavorability = GetInt ("favorability");

		//前提条件
		public uint uPreQuest = GetUInt ("prequest");
		public uint uPreMap = GetUInt ("premap");
		public int iPreLevel = GetInt ("prelevel");
		public uint uPreHero1 = GetUInt ("prehero1");
		public uint uPreHero2 = GetUInt ("prehero2");

		//終了条件
		public byte cAllFin = GetByte ("allfin");
		/// <summary>
		/// Each of the three finish slots pairs a FinType code with a target and a count; what
		/// target and count mean depends on the FinType, as the notes on FinType show.
		/// </summary>
		public byte cFinType1 = GetByte ("fintype1");
		public uint uFinTar1 = GetUInt ("fintar1");
		public uint uFinCnt1 = GetUInt ("fincnt1");
		public byte cFinType2 = GetByte ("fintype2");
		public uint uFinTar2 = GetUInt ("fintar2");
		public uint uFinCnt2 = GetUInt ("fincnt2");
		public byte cFinType3 = GetByte ("fintype3");
		public uint uFinTar3 = GetUInt ("fintar3");
		public uint uFinCnt3 = GetUInt ("fincnt3");

		//報酬
		public uint uAchievement = GetUInt ("achievement");
		public uint uExp = GetUInt ("exp");
		public uint uAp = GetUInt ("ap");
		public uint uPoint = GetUInt ("point");
		public uint uMoney = GetUInt ("money");
		public uint uLink = GetUInt ("link");
		/// <summary>
		/// Collects the item rewards as one array through the base helper, asked for three entries
		/// under the "item" key.
		/// </summary>
		public uint[] uItems = GetUIntToArray ("item", 3);

		public byte cCampaign = GetByte ("campaign");

		/// <summary>クエスト系統別の公開クエストID一覧</summary>
		public static Dictionary<byte, List<uint>> QuestTypeList = new Dictionary<byte, List<uint>>();

		/// <summary>
		/// Loads quest rows and then rebuilds the type index, so the index always reflects the most
		/// recent successful load.
		/// </summary>
		public static void Load(List<Hashtable> Data_list)
		{
			// A null list returns before anything is cleared, leaving the previous data and
			// QuestTypeList as they were.
			if(Data_list == null) return;

			// Clearing first stops IDs from an earlier load surviving in the index when quests are
			// removed or retyped.
			QuestTypeList.Clear ();

			// Row parsing and storage are left to the generic loader; GetQuestKey supplies each
			// row's uint key and reports false when the id is 0.
			_GAMEDATA_<uint, _QUESTDATA_>.Load (Data_list, GetQuestKey);

			// Walks every loaded quest; only quests whose cOpen is non-zero go into the index,
			// because a byte is never negative and <= 0 means exactly 0.
			foreach(_QUESTDATA_ quest in GetDataList ())
			{
				if(quest.cOpen <= 0) continue;

				// The null branch covers an entry set to null from outside, since the dictionary
				// is public; Load itself only ever adds new lists.
				if(QuestTypeList.ContainsKey (quest.cType))
				{
					if(QuestTypeList[quest.cType] == null)
					{
						QuestTypeList[quest.cType] = new List<uint>();
					}
				}
				else
				{
					QuestTypeList.Add (quest.cType, new List<uint>());
				}

				// The Contains check keeps each ID once per type. For example, quests 80001 (type
				// 4, open 1) and 80002 (type 4, open 0) give QuestTypeList[4] = {80001}. The check
				// is linear, so filling a type with n quests costs about n squared comparisons.
				if(!QuestTypeList[quest.cType].Contains (quest.id))
				{
					QuestTypeList[quest.cType].Add (quest.id);
				}
			}
		}

		/// <summary>
		/// Reads the "id" column with a default of 0, so a row with no id or a zero id yields
		/// false.
		/// </summary>
		private static bool GetQuestKey(out uint key)
		{
			key = GetUInt ("id", 0);
			return key != 0;
		}
		
		//クエスト系統
		public enum QuestType : byte
		{
			/// <summary>
			/// These numbers are compared against the raw byte in cType, so changing a value breaks
			/// the match with stored quest data.
			/// </summary>
			MAIN = 1,					//MAINクエスト
			SUB = 2,					//SUBクエスト				
			CHALLENGE = 3,				//CHALLENGEクエスト
			DIARY_REGULAR = 4,			//DIARY_REGULARクエスト（定期的）
        	DIARY_RANDOM = 5,			//DIARY__RANDOMクエスト（ランダム）
        	EVENT = 6,					//EVENTクエスト
			INVITE_REWARD = 7,			//INVITE_REWARDクエスト
			ACTIVITY = 8,				//アクティビティクエスト
			ACHIEVEMENT = 9,			//ACHIEVEMENTクエスト
			DAILY_AP = 10,				//DAILY_APクエスト
			VIP_CHARGE_MONTH = 11,		//VIP_CHARGE_MONTHクエスト
			VIP_CHARGE_DAILY = 12,		//VIP_CHARGE_DAILYクエスト
			FAVORABILITY = 13,			//FAVORABILITYクエスト
			FB_DAILY = 14,				//FB_DAILYクエスト
			FB_ONCE = 15,				//FB_ONCEクエスト
			GUIDE = 16,					//GUIDEクエスト
			IMMEDIATE_DAILY = 17,		//IMMEDIATE_DAILYクエスト
			ACTIVITY_RANDOM = 18,	//ACTIVITYランダムクエスト
		};

		//クエスト終了条件系統
		public enum FinType : byte
		{
			/// <summary>
			/// Only the first member has an explicit value; the rest count up from it (MAP_PASS =
			/// 2, ITEM_COLLECT = 3, ...). Inserting or reordering a member shifts every later code
			/// stored in the fintype columns.
			/// </summary>
			MAP_PROGRESS		= 1,	//(地図ID), マップ踏破進捗
			MAP_PASS,					//(地図ID),マップ踏破
			ITEM_COLLECT,				//(道具ID,所有数)
			HERO_GP,					//(英雄の誕生ID,ランク)
			TECH_RESEARCH,				//(科技ID,レベル)
			COST_MONEY,					//(使用額)
			COST_LINK,					//(使用額)
			COST_POINT,					//(使用額)
			DRAW_CARD_TIMES,			//(通常召喚回数)
			BATTLE_WIN_TIMES,			//(戦闘勝利回数)
			FRIEND_NUM,					//(友達数)
			MELTING_POT_TIMES,			//(演武合成回数)
			ADVENTURE_TIMES,			//(遠征回数)
			RANK_UP_TIMES,				//(強化回数)
			RANK_UP_SUCCESS_TIMES,		//(強化成功回数)
			INVITE_TIMES,				//(招待成功数)
			INVITEE_TIMES,				//(\招待される成功数/）
			PUSH_FRIEND_TIMES,			//(フレンド申請回数)
			MAP_TIMES,					//(マップクリア回数)
			MAP_EVENT_TIMES,			//(マップイベント回数)
			HERO_LVUP_TIMES,			//(強化合成回数)
			MONEY_TREE_TIMES,			//(金色引換所回数)
			RECOVER_AP_TIMES,			//(行動力回復回数)
			DRAW_CARD_POINT_TIMES,		//(礼装召喚回数)
			ACTIVITY_POINT,				//(アクティビティ消費数)
			ACHIEVEMENT_POINT,			//(実績ポイント獲得数)
			ACH_POINT_CHANGE_TIME,		//(実績ポイント交換所交換回数)
			TOTAL_MULTING_POT_EXP,		//(スキル習得回数)
			GULID_GEM_SPEND,			//(ギルド鉱石消費)
			MONEY_TREE_GET_MONEY,		//(金色引換所獲得GOLD)
			ADVENTRUE_GET_MATERIAL,		//(遠征で調達した材料数)
			HERO_GET_FIFTEEN,			//(15段獲得)
			SUMMOM_RANK_FOUR_TIME,
			THREE_RANK5_WITH_BATTLE,
			HAVE_HERO_MENBERS,
			RANGE_TIME,
			MONTH_VIP,
			HERO_COLLECT,
			HERO_LVUP,
			NUMERICAL_POINT,
			TRAIN_TIME,
			FB_FRIENDS,
			FB_INVITE,					//(1=FB招待回数)
			PVP_TIME,					//(1=PVPバトル回数)
			PVE_TIME,					//(1=PVEバトル回数)
			GUILD_MISSION_TIME,			//(1=ギルドミッション回数)
			GUILD_JOIN_TIME,			//(1=ギルド参加回数)
			EQUIP_CHANGE_TIME,			//(1=礼装付け外し回数)
			EQUIP_SMITH_TIME,			//(1=礼装強化回数)
			EXPLODE_TIME,
			REBIRTH_TIME,				//(1=転生回数)
			BOSSFIGHT_TIME,
			POINT_COLLECTION_TIME,		//(1=ポイント収集回数)
			ALLPLWIN,
			ALLGDWIN,
			ALLTJWIN,
			ALLOTHERWIN,
			ALLMONWIN,
			IMMEDIATE_WIN,				//PVEバトル連続勝ち
			ALLREDWIN,
			ALLGREENWIN,
			ALLBLUEWIN,
			HITWALL_TIME,
			IMMEDIATE_TIME,
			DRAWBUFF_TIME,
			ITEM_MELT_TIME,
			ACTIVITY_TIME,
			CASINO_SIGN_TIME,
			CASINO_BET_TIME,
		};
	};

	/// <summary>
	/// Greeting or login-bonus record whose cType is matched against the nested Type enum below.
	/// </summary>
	public class _HALLODATA_ : _GAMEDATA_<_HALLODATA_>
	{
		public enum Type : byte
		{
			/// <summary>
			/// Numbering starts at 1, so a row with a missing type column reads as 0 and matches no
			/// member.
			/// </summary>
			DIALY_LOGIN = 1,	//毎日ログイン
			PERIOD_LOGIN,		//期間ログイン
			SPECIFY_LOGIN,		//指定日ログイン
			UNLOGIN,			//未ログイン状態

		};
		public byte             cType       = GetByte   ("type");
		public	int 	uPreRank	= GetInt("prerank");
		public	int 	uMonth		= GetInt("month");
		public	int 	uDay		= GetInt("day");

	}


	/// <summary>
	/// メインストーリー会話ファイル
	/// </summary>
	public class _MAINTALKDATA_ : _GAMEDATA_<_MAINTALKDATA_>
	{
		//タイプ
		public enum Type : byte
		{
			/// <summary>
			/// PLAYER and DIRECT take 1 and 2 by auto-increment, which matches the 0/1/2 note on
			/// cType.
			/// </summary>
			BACKGROUND	= 0,			//背景
			PLAYER		,			//主人公
			DIRECT		,			//演出
		};

		//カットイン
		public enum Cut : byte
		{
			NORMAL = 0,						//通常
			CUT_IN_OUT = 1,					//なめらかに
			ORIGIN_SPOT_ALPHA = 2,			//そのまま表示(原則凡例)
		};

		//演出
		public enum Effect : byte
		{
			NONE = 0,						//無演出
			SHAKE_ONCE = 1,					//画面1回
			HERO_PIC_SHAKE_LR_ONCE = 2,		//左右揺れ1回
			HERO_PIC_SHAKE_UD_ONCE = 3,		//上下揺れ1回
			FULL_WHITE_THEN_ALPHA_OUT = 4,	//画面白飛びアルファアウト
			FULL_BLACK_THEN_ALPHA_OUT = 5,	//画面黒飛びアルファアウト
			FULL_WHITE_ALPHA_IN_AND_OUT = 6,	//画面白飛びアルファ
			FULL_BLACK_ALPHA_IN_AND_OUT = 7,	//画面黒飛びアルファ
		};

		//退場
		public enum ForceOut : byte
		{
			NO					= 0,		//そのまま
			YES					= 1,		//退場
			TOTAL				= 2,		//以降出てこない
		};
		//背景タイプ
		public enum MapBGType : byte
		{
			NULL = 0,						//空
			BLACK,							//真っ黒
			SAKURA,							//桜
			OUT_DUSK,						//荒野黄昏
			WATERFALL,						//滝
			RIFT_VALLEY,					//峡谷
			GROUND,							//平野
			SNOW_MOUNTAIN,					//冬山
			CAVE_EVENING,					//洞窟夕
			ALTAR,							//祭壇
			CAVE_NOON,						//洞窟昼
			DESERT,							//砂漠
			SEASIDE,						//海浜
			ROOM_IN,						//室内
			FESTIVAL,						//祭り
		}
		//位置
		public enum Pos : byte
		{
			LEFT = 1,
			RIGHT = 2,
		}

		/// <summary>
		/// 背景（０）プレイヤー（１）演出（２）
		/// </summary>
		public Type cType = (Type)GetByte("type");

		//背景
		public MapBGType        cBGPic    = (MapBGType)GetByte("bg_pic");

		/// <summary>話者名前</summary>
		public string pName      = GetString("name");

		/// <summary>話者IDもしくは英雄ID（nameを英雄から置き換える）</summary>
		public uint		        uHeroID  = GetUInt("hero_id");

		/// <summary>覚醒状態かどうか</summary>
		public bool			    bAwake = (GetInt("awake") == 1)? true : false;

		/// <summary>話者位置：左?右</summary>
		public Pos		        cPos	  = (Pos)GetByte("pos"); //左1、右2 

		/// <summary>登場演出：0-通常／１-カットイン</summary>
		public Cut				cCutIn   = (Cut)GetByte("cut_in");

		//演出
		public Effect       cEffect  = (Effect)GetByte("effect");

		/// <summary>
		/// STORY BGM
		/// </summary>
		public string               pBGM     = GetString("bgm");

		/// <summary>退場演出：なし=0-そのまま残す/ １-足早に退場</summary>
		public Cut              cCutOut   = (Cut)GetByte("cut_out");

		/// <summary>強制退場：なし/すぐ/以降出さない</summary>
		public ForceOut         cForceOut = (ForceOut)GetByte("force_out");

		//会話
		public string           pTalk    = GetString("talk");

		/// <summary>選択肢</summary>
		private string optionStr = GetString ("option");
		public string[] Option{
			get{
				if(string.IsNullOrEmpty (optionStr)) return new string[0];
				return optionStr.Split (new char[]{'@'});
			}
		}
		
		/// <summary>選択肢別次の会話ID</summary>
		private string NextStr = GetString ("next");

		/// <summary>
		/// Converts the '@'-separated next IDs into numbers in order. Parsing stops at the first
		/// segment that is not a valid uint, so "12@x@14" gives {12} and later entries are dropped.
		/// Its indices only line up with Option up to that point.
		/// </summary>
		public uint[] uNext{
			get{
				if(string.IsNullOrEmpty (NextStr)) return new uint[0];
				string[] strs = NextStr.Split (new char[]{'@'});
				List<uint> _next = new List<uint>();
				foreach(var nn in strs)
				{
					uint results = 0;
					if(uint.TryParse (nn, out results))
						_next.Add (results);
					else break;
				}
				return _next.ToArray ();
			}
		}
	};


	/// <summary>
	/// 英雄グループ（グループ＋覚醒）
	/// たとえば神武・神武／覚醒
	/// </summary>

	public class _HEROGROUPDATA_ : _GAMEDATA_<_HEROGROUPDATA_>
	{
		public enum Group : byte
		{
			NULL = 0,
			INDIA = 1,
			JAPAN = 2,
			CHINA = 3,
			BEAST = 4,
			OTHER = 5,
		};

		//アセットバンドル名
		public string           pAwakePicID   = GetString ("awake_pic_id");
		/// <summary>
		/// Falls back to "ball_1" when the column is absent, unlike most fields here, which have no
		/// explicit default.
		/// </summary>
		public string 			pBallPath	  = GetString ("ball_path", "ball_1");
		public uint             uSDPicID      = GetUInt   ("sd_pic_id");
		public string           pPicPath      = GetString ("pic_path");
		public string           pAwakePicPath = GetString ("a_pic_path");
		public int              nOffsetX      = GetInt    ("offsetx");
		public int              nOffsetY      = GetInt    ("offsety");
		public int              nCenterX      = GetInt    ("centerx");
		public int              nCenterY      = GetInt    ("centery");
		public int              nACenterX     = GetInt    ("a_centerx");
		public int              nACenterY     = GetInt    ("a_centery");

		/// <summary>
		/// True only when move is exactly 1.
		/// </summary>
		public bool bMove = (GetInt ("move") == 1);

		public byte             cGroup       = GetByte   ("group");

		//英雄No
		public uint				uHeroNo		= GetUInt ("hero_no");

		//xID
		public uint				uHeroXID	= GetUInt ("hero_xid");

		//合撃：対象
		public string           pHG_Group     = GetString ("hg_group");

		//合撃：効果
		public string           pHG_Skill 	   = GetString ("hg_skill");

		//通常時情報
		public string pNormalDesc = GetString ("n_desc");

		//覚醒時情報
		public string pAwakeDesc = GetString ("a_desc");

		//魔王化説明
		public string pDemonDesc = GetString("d_desc");

		public string pTalk1 = GetString ("talk1");
		public string pTalk2 = GetString ("talk2");
		public string pTalk3 = GetString ("talk3");

		public string pGiftTalk1 = GetString ("gifttalk1");
		public string pGiftTalk2 = GetString ("gifttalk2");

		/// <summary>CV</summary>
		public string pCV = GetString ("cv");

		public string pillustration = GetString ("illustration");

		//VOICE 
		public string pVPack = GetString ("vpack");

		/// <summary>ENTER WORLD</summary>
		public string pVList = GetString ("vlist", "Tg01");

		/// <summary>AFTER EDIT</summary>
		public string pVBPre = GetString ("vbpre", "edit01");

		public string pVLogin = GetString ("vlogin", "Tg02");

		public string pVTalk1 = GetString ("vtalk1", "push01");
		public string pVTalk2 = GetString ("vtalk2", "push02");
		public string pVTalk3 = GetString ("vtalk3", "push03");

		/// <summary>IDLE</summary>
		public string pVIdle = GetString ("vidle", "drill01");

		/// <summary>探索</summary>
		public string pVAdv = GetString ("vadv", "search01");

		/// <summary>レベルアップ</summary>
		public string pVLvup = GetString ("vlvup", "level01");

		/// <summary>STRIKE</summary>
		public string pVStrike = GetString ("vstrike", "charge01");

		/// <summary>バトル開始</summary>
		public string pVBOpen = GetString ("vbopen", "Atk01");

		/// <summary>HERO KILLER SKILL</summary>
		public string pVSkill = GetString ("vskill", "Skill01");

		public string pVDead = GetString ("vdead", "Damage01");

		public string pVBWin1 = GetString ("vbwin1", "Swin01");
		public string pVBWin2 = GetString ("vbwin2", "Nwin01");
		public string pVBWin3 = GetString ("vbwin3", "Win01");

		public string pVBFail = GetString ("vbfail", "Lose01");

		public string pVMofu = GetString ("vmofu", "Tg02");

		public string pVGift = GetString ("vgift", "level01");

		public byte[] iRecommend = GetByteToArray ("recommend");

		// 英雄クエストID
		public uint uHeroQuestID = GetUInt ("hero_quest");
		
		public int[] sTouchArea = GetIntArray ("touch_area");
		public int[] sATouchArea = GetIntArray ("a_touch_area");

		public uint[] uLikeGift = GetUIntArray ("like_gift");

		public int[] nTrickTime = GetIntArray ("trick_time");
		public string[] pTrickHead = GetStringArray ("trick_head");
		public string pTrickBigPic = GetString ("trick_bigpic");
		public string[] pTrickSmallPic = GetStringArray ("trick_smallpic");


		/// <summary>
		/// Runs after all the field initializers, so the values read above are available for
		/// fallbacks. A zero SD picture ID takes the record's id, and zero awake centres copy the
		/// normal centres.
		/// </summary>
		public _HEROGROUPDATA_()
		{
			if(uSDPicID == 0)
			{
				uSDPicID = id;
			}
			if(nACenterX == 0) nACenterX = nCenterX;
			if(nACenterY == 0) nACenterY = nCenterY;
			// Assigns the same array instance rather than a copy, so later changes to either
			// touch-area array show up in both.
			if(sATouchArea.Length == 0) sATouchArea = sTouchArea;
		}

		/// <summary>
		/// 指定した英雄の合撃技を取得する
		/// </summary>
		/// <returns>指定した英雄IDとの合撃スキルID</returns>
		/// <param name="uTarget">Target.</param>
		public uint GetHGSkill(uint uTarget)
		{
			// Target 0 is treated as "no hero" and returns 0 without parsing.
			if(uTarget == 0) return 0;

			// Only empty strings are tested here; both lists must have content before a pairing
			// can be looked up.
			if(this.pHG_Group == string.Empty || this.pHG_Skill == string.Empty)
			{
				return 0;
			}

			// The two strings are parallel '/'-lists where position i of the group pairs with
			// position i of the skill. For example, group "101/205" with skill "9001/9002" and
			// target 205 matches at i = 1 and returns 9002.
			string[] pHGGroup = this.pHG_Group.Split('/');
			string[] pHGSKill = this.pHG_Skill.Split('/');

			for (int i = 0; i < pHGGroup.Length; i++)
			{
				
				var _value = pHGGroup[i];
				//Nullかからのとき
				if(string.IsNullOrEmpty(_value))continue;
				
				// uint.Parse throws a FormatException on a non-empty segment that is not a number,
				// and that exception leaves this method.
				uint uHGGroup = uint.Parse(_value);
				
				// The first matching position wins, so a hero listed twice always gets the earlier
				// skill.
				if(uHGGroup == uTarget)
				{
					// A group list longer than the skill list makes a match past the end of the
					// skills return 0.
					if(i < pHGSKill.Length)
					{
						var _valueSkill = pHGSKill[i];
						if(string.IsNullOrEmpty(_valueSkill))
						{
							return 0;
						}
						uint uHGSKill = uint.Parse(_valueSkill);
						
						return uHGSKill;
						
					}
					else
						return 0;
				}
			}

			return 0;
		}

		/// <summary>
		/// 合撃できる英雄を取得する
		/// </summary>
		/// <returns>The hgs kills.</returns>
		/// <param name="uPicIDs">英雄IDs（合撃できる英雄ID）.</param>
		/// <param name="uSkills">スキルID.</param>
		public bool GetHGSkills(out uint[] uPicIDs,out uint[] uSkills)
		{
			//初期化
			uPicIDs = new uint[0];
			uSkills = new uint[0];

			//NULLを空きの場合
			if(this.pHG_Group == string.Empty || this.pHG_Skill == string.Empty)
			{
				return false;
			}
			
			string[] pHGGroup = this.pHG_Group.Split('/');
			string[] pHGSKill = this.pHG_Skill.Split('/');

			//配列の数をミスマッチの場合
			if(pHGGroup.Length != pHGSKill.Length)
			{
				return false;
			}

			// Once the arrays are sized, a later false return leaves them partly filled, so the
			// output is only meaningful when the result is true.
			uPicIDs = new uint[pHGGroup.Length];
			uSkills = new uint[pHGSKill.Length];
			
			for (int i = 0; i < pHGGroup.Length; i++)
			{
				var _valuePic = pHGGroup[i];
				
				//Nullかからのとき
				if(string.IsNullOrEmpty(_valuePic)) continue;
				
				uint uHGGroup = uint.Parse(_valuePic);

				if(uHGGroup > 0)
				{
					uPicIDs[i] = uHGGroup;

					if(i < pHGSKill.Length)
					{
						var _valueSkill = pHGSKill[i];

						// An empty skill paired with a non-zero hero ID fails the whole call, not
						// just that slot.
						if(string.IsNullOrEmpty(_valueSkill))
						{
							return false;
						}

						uint uHGSKill = uint.Parse(_valueSkill);

						uSkills[i] = uHGSKill;
					}
					else
						return false;
				}
			}

			return true;
		}
		
	};


	/// <summary>
	/// 称号データ
	/// </summary>
	public class _SPECIALNAMEDATA_ : _GAMEDATA_<_SPECIALNAMEDATA_>
	{

		//称号名
		public string sName = GetString("name");

		//hp効果
		public int iEffectHP = GetInt ("effect_hp");
		
		//attack効果
		public int iEffectATK = GetInt ("effect_atk");
		
		//def效果
		public int iEffectDEF = GetInt ("effect_def");

		//条件A
		public int iCondition_A = GetInt ("condition_a");

		//条件B
		public int iCondition_B = GetInt ("condition_b");

		//条件C
		public int iCondition_C = GetInt ("condition_c");

		//条件D
		public int iCondition_D = GetInt ("condition_d");

		//条件E
		public int iCondition_E = GetInt ("condition_e");

		/// <summary>
		/// Maps title IDs 1 to 13 to fixed asset names: IDs 1 to 5 and 6 to 10 use the same five
		/// base names with the suffixes _1 and _2. Any other ID, including 0, returns an empty
		/// string.
		/// </summary>
		public static string getPicName (uint uID)
		{
			switch (uID)
			{
			case 1:
				return "Phenix_1";
			case 2:
				return "WhiteTiger_1";
			case 3:
				return "BlackTurtle_1";
			case 4:
				return "Dragon_1";
			case 5:
				return "NineTells_1";
			case 6:
				return "Phenix_2";
			case 7:
				return "WhiteTiger_2";
			case 8:
				return "BlackTurtle_2";
			case 9:
				return "Dragon_2";
			case 10:
				return "NineTells_2";
			case 11:
				return "Madel2S";
			case 12:
				return "Madel1S";
			case 13:
				return "Madel3S";
			default:
				return string.Empty;
			}
		}
	}
}
