/*
 * Equipment, buff and drawn-buff tables, plus static formulas for draws, combining odds and
 * equipment upgrades. The tables are filled row by row through their inherited Load.
 * CalculationsData then looks equipment and items up by id to price an upgrade, and it scales a
 * hero's stats by the upgrade counts stored on the hero. The formulas keep no state; apart from
 * their arguments, they read only those tables and the server time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace TELRELIN.GameData
{
	/// <summary>
	/// 礼装データ
	/// </summary>
	public class _EQUIPDATA_ : _GAMEDATA_<_EQUIPDATA_>
	{
		//種別（cType）
		public const byte WEAPON = 1;		//武器
		public const byte CLOTH = 2;		//防具

		//属性（cAttrib）
		public const byte RED = 1;
		public const byte GREEN = 2;
		public const byte BLACK = 3;

		/// <summary>
		/// The enum values equal the cType constants above, so cType casts straight to enumType.
		/// </summary>
		public enum enumType : byte
		{
			TYPE_ATTACK = WEAPON,
			TYPE_DEFEND = CLOTH,
		};

		public enum enumAttrib : byte
		{
			ATTRIB_R = RED,
			ATTRIB_G = GREEN,
			ATTRIB_B = BLACK,
		};

		/// <summary>強化で付く追加効果</summary>
		public enum EffectType : byte
		{
		};

		public string pName = GetString ("name");
		public byte cType = GetByte ("type");
		public byte cAttrib = GetByte ("attrib");
		public byte cRank = GetByte ("rank");

		//アイコン
		public string pIcon = GetString ("icon");
		public string pPath = GetString ("path");

		//基本値
		public int nATK = GetInt ("atk");
		public int nDEF = GetInt ("def");
		public int nHP = GetInt ("hp");
		public float fCRIT = GetFloat ("crit");

		//強化1回あたりの上昇率
		public float fATKRate = GetFloat ("atk_rate");
		public float fDEFRate = GetFloat ("def_rate");
		public float fHPRate = GetFloat ("hp_rate");

		//強化できる回数
		public uint uATKCap = GetUInt ("atk_cap");
		public uint uDEFCap = GetUInt ("def_cap");
		public uint uHPCap = GetUInt ("hp_cap");
		public uint uCRITCap = GetUInt ("crit_cap");
	};

	/// <summary>
	/// バフデータ
	/// </summary>
	public class _BUFFDATA_ : _GAMEDATA_<_BUFFDATA_>
	{
		//cDebuff
		public const byte NEGATIVEBUFF = 0;		//相手にかける
		public const byte POSITIVEBUFF = 1;		//味方にかける

		public byte cBuffType = GetByte ("buff_type");
		public byte cDebuff = GetByte ("debuff");
		//固定値
		public float fBuffAdd = GetFloat ("buff_add");
		//割合
		public float fBuffScale = GetFloat ("buff_scale");
		//持続
		public int nBuffDur = GetInt ("buff_dur");
	};

	/// <summary>
	/// 礼装に抽選でつく追加効果（IDはバフ種別）
	/// </summary>
	public class _DRAWEQUIPBUFF_ : _GAMEDATA_<_DRAWEQUIPBUFF_>
	{
		//効果が絶対値（体力・攻撃の強化など）
		public bool bNoDecimal = (GetInt ("no_decimal") == 1);
		//効果の名前
		public string pName = GetString ("name");
		//割合で上げる英雄の能力値（1 = ATK、2 = DEF、3 = HP、0 = なし）
		public byte cStat = GetByte ("stat");

		/// <summary>
		/// 効果値が絶対値で、小数をもたないバフ種別か
		/// </summary>
		/// <param name="cBuffType">バフ種別</param>
		public static bool ScaleMustNoDecimal(byte cBuffType)
		{
			// A buff type missing from the table counts as having decimals.
			_DRAWEQUIPBUFF_ data = GetData (cBuffType);
			return data != null && data.bNoDecimal;
		}
	};

	/// <summary>
	/// 能力値の計算
	/// </summary>
	public class CalculationsData
	{
		//抽選の種類（DB_DRAWCARD_SCHEDULE_DATA.drawType）
		public const byte RESCRUIT_NEW = (byte)SVR_DEFINE.DRAWCARD_TYPE.RESCRUIT_NEW;
		public const byte RESIENT_NEW = (byte)SVR_DEFINE.DRAWCARD_TYPE.RESIENT_NEW;
		public const byte SPECIAL_RECRUIT = (byte)SVR_DEFINE.DRAWCARD_TYPE.SPECIAL_RECRUIT;

		//抽選で出るもの（WhatToDrawの値）
		public const int RECRUIT_TYPE = 1;			//英雄
		public const int RESIENT_TYPE = 2;			//道具
		public const int SPECIAL_REC_TYPE = 3;		//英雄（残り回数つき）

		//抽選のおまけは、この回数ごとに付く
		const int DRAWCARD_GIFT_TIMES = 10;

		/// <summary>
		/// 抽選で出るもの（点数の抽選は英雄）
		/// </summary>
		public static int WhatToDraw(byte cDrawType)
		{
			// RESCRUIT_NEW and any unlisted draw type fall through to heroes.
			switch(cDrawType)
			{
			case RESIENT_NEW:
				return RESIENT_TYPE;
			case SPECIAL_RECRUIT:
				return SPECIAL_REC_TYPE;
			}
			return RECRUIT_TYPE;
		}

		/// <summary>
		/// 次のおまけまでの抽選回数。おまけの期間が過ぎていれば0
		/// </summary>
		/// <param name="nTimes">期間中に抽選した回数</param>
		public static int GetDrawCardGiftNeedTime(DB_DRAWCARD_GIFT_DATA gift, int nTimes)
		{
			if(GData.PlayerParams.GetServerTimeTicks() > gift.lEndTime) return 0;
			// Example: 23 draws gives 10 - 3 = 7. 20 draws gives 10, never 0, while the period
			// runs.
			return DRAWCARD_GIFT_TIMES - nTimes % DRAWCARD_GIFT_TIMES;
		}

		/// <summary>
		/// 合成の成功率（%）
		/// 英雄の数値を使わない合成は100、使う合成は数値の1/10（数値は999まで、好感度は10倍値）、
		/// 確率が上がる英雄なら倍、100まで。合成できる英雄が決まっていて、その英雄でなければ0
		/// </summary>
		/// <param name="uHeroID">選んだ英雄（英雄グループID）</param>
		/// <param name="nNumerical">その英雄の、uAppointNumericalが指す数値</param>
		public static int GetCombineOdds(_COMBINEDATA_ data, bool bLimitChar, uint uHeroID, int nNumerical)
		{
			// bLimitChar comes from the caller; when it is false the limit list is ignored.
			if(bLimitChar && Array.IndexOf(data.uLimitCharID, uHeroID) < 0) return 0;
			if(data.uAppointNumerical == 0) return 100;
			// This uses integer division, then doubling and the 100 cap. A value of 735 gives 73,
			// or 146 capped to 100 for an appointed hero. Values under 10 give 0.
			int nOdds = nNumerical / 10;
			if(Array.IndexOf(data.uAppointCharID, uHeroID) >= 0) nOdds *= 2;
			return Math.Min(nOdds, 100);
		}

		/// <summary>
		/// 礼装強化の費用と成功率
		/// 成功率は素材の値（sp_val）×個数の合計（%、100まで）。礼装の属性に合う素材は倍
		/// （ITEM_SMITH_ITEM_A/G/BがRED/GREEN/BLACKに合う）。費用は素材の売値×個数の合計。
		/// 強化後のレベルは、その礼装の強化回数の合計＋1。追加効果は強化では付かない
		/// </summary>
		/// <returns>英雄がその礼装を着けていなければfalse</returns>
		public static bool SmithEquip(byte cEquipType, DB_HERO_DATA hero, Dictionary<DB_ITEM_DATA, int> items, out int nPrice, out float fSuccessOdds, out int nEnforceLevel, out List<_EQUIPDATA_.EffectType> extraAttribute)
		{
			// Every out value is set before the early return, so a false result still leaves zeros
			// and an empty list.
			nPrice = 0;
			fSuccessOdds = 0f;
			nEnforceLevel = 0;
			extraAttribute = new List<_EQUIPDATA_.EffectType>();
			bool bWeapon = (cEquipType == _EQUIPDATA_.WEAPON);
			// Any type other than WEAPON reads the armour.
			_EQUIPDATA_ equip = _EQUIPDATA_.GetData(bWeapon ? hero.uWeapon : hero.uArmor);
			if(equip == null) return false;

			int nPoint = 0;
			foreach(KeyValuePair<DB_ITEM_DATA, int> item in items)
			{
				_ITEMDATA_ data = _ITEMDATA_.GetData(item.Key.uXID);
				if(data == null) continue;
				// Material types 15, 16 and 17 map to 1, 2 and 3, that is RED, GREEN and BLACK.
				// Other item types map to values outside 1 to 3.
				bool bMatch = (data.cType - (byte)_ITEMDATA_._TYPE_.ITEM_SMITH_ITEM_A + _EQUIPDATA_.RED == equip.cAttrib);
				// Example: three of a matching material with sp_val 20 give 20 × 3 × 2 = 120
				// points; the price ignores the match.
				nPoint += data.nSPVal * item.Value * (bMatch ? 2 : 1);
				nPrice += data.nMoneyPrice * item.Value;
			}
			// The odds are a fraction from 0 to 1, not a percent: 120 points give 1.0 and 45 give
			// 0.45.
			fSuccessOdds = Math.Min(nPoint / 100f, 1f);
			// The four upgrade counts of the chosen slot are summed as uint, then one is added for
			// the level the upgrade would reach. extraAttribute stays empty.
			nEnforceLevel = (int)(bWeapon ? hero.uWReinATK + hero.uWReinDEF + hero.uWReinHP + hero.uWReinCRIT
				: hero.uAReinATK + hero.uAReinDEF + hero.uAReinHP + hero.uAReinCRIT) + 1;
			return true;
		}

		/// <summary>
		/// 礼装の強化による英雄の能力値（ATK/DEF/HP）の増加分
		/// 素の値 × 強化回数 × 上昇率 ＋ 固定値
		/// </summary>
		/// <param name="nAttrib">1 = ATK、2 = DEF、3 = HP</param>
		/// <param name="nBase">英雄の素の能力値（レベル込み）</param>
		/// <param name="uWRein">武器の強化回数</param>
		/// <param name="uARein">防具の強化回数</param>
		/// <param name="fWRate">武器の強化1回あたりの上昇率</param>
		/// <param name="fARate">防具の強化1回あたりの上昇率</param>
		/// <param name="nATK">ATKの固定値</param>
		/// <param name="nDEF">DEFの固定値</param>
		/// <param name="nHP">HPの固定値</param>
		/// <param name="cEquipType">計算する礼装（_EQUIPDATA_.WEAPON／CLOTH）</param>
		public static int GetHeroAttributeWithEquip(int nAttrib, int nBase, uint uWRein, uint uARein, float fWRate, float fARate, int nATK, int nDEF, int nHP, byte cEquipType)
		{
			int nAdd = 0;
			// An nAttrib outside 1 to 3 adds nothing.
			switch(nAttrib)
			{
			case 1:
				nAdd = nATK;
				break;
			case 2:
				nAdd = nDEF;
				break;
			case 3:
				nAdd = nHP;
				break;
			}

			// Only the chosen slot's count and rate are used, and the other pair is ignored. Any
			// type other than CLOTH uses the weapon's.
			if(cEquipType == _EQUIPDATA_.CLOTH)
			{
				// The product is taken in floating point and cut toward zero: base 500 with 3
				// upgrades at 0.05 gives 75, plus the fixed value.
				return (int)(nBase * uARein * fARate) + nAdd;
			}
			return (int)(nBase * uWRein * fWRate) + nAdd;
		}

		/// <summary>
		/// 礼装の強化による英雄の会心率の増加分
		/// 素の値 × 強化回数 × 上昇率 ＋ 固定値
		/// </summary>
		/// <param name="fBase">英雄の素の会心率（レベル込み）</param>
		/// <param name="uWRein">武器の強化回数</param>
		/// <param name="uARein">防具の強化回数</param>
		/// <param name="fWRate">武器の強化1回あたりの上昇率</param>
		/// <param name="fARate">防具の強化1回あたりの上昇率</param>
		/// <param name="fAdd">固定値</param>
		/// <param name="cEquipType">計算する礼装（_EQUIPDATA_.WEAPON／CLOTH）</param>
		public static float GetHeroAttributeWithEquip(float fBase, uint uWRein, uint uARein, float fWRate, float fARate, float fAdd, byte cEquipType)
		{
			// This makes the same slot choice as the integer overload, without truncation.
			if(cEquipType == _EQUIPDATA_.CLOTH)
			{
				return fBase * uARein * fARate + fAdd;
			}
			return fBase * uWRein * fWRate + fAdd;
		}
	}
}
