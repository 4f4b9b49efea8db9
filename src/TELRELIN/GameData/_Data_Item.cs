/*
 * Item type ids, and the item, special-item and combine tables. The item rows carry per-type
 * values read by the equipment upgrade and combine formulas. Their drop-map list is filled
 * afterwards from the wave table rather than from a column.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
	/// <summary>
	/// 道具種別（_ITEMDATA_.cTypeの値）
	/// </summary>
	public enum ITEMTYPE : byte
	{
		/// <summary>
		/// These values repeat the matching _ITEMDATA_ constants, so cType can be compared with
		/// either.
		/// </summary>
		APPOINT		= 8,		//指定道具（_ITEMDATA_.CALLNAME）
		INTELL		= 10,		//知力の贈り物（_ITEMDATA_.GIFT_INT）
		INTEREST	= 11,		//教養の贈り物（_ITEMDATA_.GIFT_EDU）
		STRENGTH	= 12,		//筋力の贈り物（_ITEMDATA_.GIFT_STR）
		DEXTERITY	= 13,		//敏捷の贈り物（_ITEMDATA_.GIFT_AGI）
		APPEARANCE	= 14,		//容姿の贈り物（_ITEMDATA_.GIFT_GUA）
	};

	/// <summary>
	/// 道具データ
	/// </summary>
	public class _ITEMDATA_ : _GAMEDATA_<_ITEMDATA_>
	{
		//道具種別（cType）
		public const byte BOX				= 1;	//開封に材料がいる箱（nSPVal = _SPECIALITEMDATA_）
		/// <summary>
		/// nSPVal holds a different kind of value for each type, as noted on each constant.
		/// </summary>
		public const byte EQUIP				= 2;	//礼装（nSPVal = _EQUIPDATA_）
		public const byte ENERGYIETM		= 3;	//AP回復（nSPVal = 回復量）
		public const byte OPENMELTINGPOT	= 4;	//英雄が出る道具
		public const byte SPECIALSHOP_ITEM	= 5;	//限定商品の引換（nSPVal = 商品ID）
		public const byte ADDBUFF			= 6;	//礼装に追加効果をつける
		public const byte ATTACKSPEEDBUFF	= 7;	//追加効果つきの道具
		public const byte CALLNAME			= 8;	//指定道具
		public const byte HERONAME			= 9;	//指定英雄
		public const byte GIFT_INT			= 10;	//贈り物：知力
		public const byte GIFT_EDU			= 11;	//贈り物：教養
		public const byte GIFT_STR			= 12;	//贈り物：筋力
		public const byte GIFT_AGI			= 13;	//贈り物：敏捷
		public const byte GIFT_GUA			= 14;	//贈り物：容姿

		/// <summary>礼装強化の素材</summary>
		public enum _TYPE_ : byte
		{
			/// <summary>
			/// SmithEquip maps these to attributes by subtracting 15 and adding 1, so their order
			/// must stay in step with RED, GREEN and BLACK.
			/// </summary>
			ITEM_SMITH_ITEM_A = 15,		//全属性
			ITEM_SMITH_ITEM_G = 16,		//G属性
			ITEM_SMITH_ITEM_B = 17,		//B属性
		};

		/// <summary>道具種別（cTypeの値をそのまま持つ）</summary>
		public enum Type : byte
		{
		};

		/// <summary>
		/// Compared against the constants above and the _TYPE_ values; a missing column reads as 0,
		/// which matches none of them.
		/// </summary>
		public byte cType = GetByte ("type");
		public byte cRank = GetByte ("rank");
		public string pName = GetString ("name");
		public string pComment = GetString ("comment");

		//アイコン
		public string pIcon = GetString ("icon");
		public string pPath = GetString ("path");

		//種別ごとの値
		public int nSPVal = GetInt ("sp_val");
		//売値
		public int nMoneyPrice = GetInt ("money_price");
		/// <summary>
		/// Only a column value of exactly 1 makes the item usable; missing or other values give
		/// false.
		/// </summary>
		public bool bCanUse = (GetInt ("can_use") == 1);
		//重ねられる数
		public uint uStackNum = GetUInt ("stack_num");
		//まとめ先の道具ID
		public uint uMergeID = GetUInt ("merge_id");
		//開封に要る鍵の道具ID
		public uint uOpenKey = GetUInt ("open_key");

		//贈り物：好感度（10倍値）と能力値
		public int iGoodPoint = GetInt ("good_point");
		public int iNumerical = GetInt ("numerical");
		//スキル注入経験値
		public int iInjectExp = GetInt ("inject_exp");

		/// <summary>この道具を落とすマップ（_WAVEDATA_.Fill_ITEMDATA_で入れる）</summary>
		public List<uint> cDropMap = new List<uint>();
	};

	/// <summary>
	/// 特殊道具データ
	/// 毎日の贈り物・箱の中身・限定商品
	/// </summary>
	public class _SPECIALITEMDATA_ : _GAMEDATA_<_SPECIALITEMDATA_>
	{
		public string pComment = GetString ("comment");
		public string pIcon = GetString ("icon");
		public string pPath = GetString ("path");

		//道具ID（毎日の贈り物は一日一つ、箱は開封に要る材料）
		public int[] nItem = GetIntArray ("item");
		//箱：出てくる道具ID
		public int nSPVal = GetInt ("sp_val");
	};

	/// <summary>
	/// 合成データ
	/// </summary>
	public class _COMBINEDATA_ : _GAMEDATA_<_COMBINEDATA_>
	{
		//合成画面の分類（1から）
		public byte cType = GetByte ("type");
		//できる道具
		public uint uCombineItemID = GetUInt ("combine_item");

		//材料と個数
		public uint[] uItemID = GetUIntArray ("items");
		/// <summary>
		/// Pairs with uItemID by position. Each column is split on '/' separately, so their lengths
		/// are not compared, and a piece that is not a number throws during Load.
		/// </summary>
		public int[] nNums = GetIntArray ("nums");

		//合成できる英雄（空なら誰でも）
		public uint[] uLimitCharID = GetUIntArray ("limit_char");
		//確率が上がる英雄
		public uint[] uAppointCharID = GetUIntArray ("appoint_char");
		//確率にかかわる英雄の数値（1-5 = 数値A-E、6 = 好感度）
		public uint uAppointNumerical = GetUInt ("appoint_numerical");

		//費用（1 = GOLD、2 = その他）
		public uint uConsumeType = GetUInt ("consume_type");
		/// <summary>
		/// Read from the column named consume_total; an empty column gives 0.
		/// </summary>
		public int nConsumeTatal = GetInt ("consume_total");
	};
}
