using UnityEngine;
using System.Collections;
using System.Collections.Generic;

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

		/// <summary>
		/// 効果値が絶対値で、小数をもたないバフ種別か
		/// </summary>
		/// <param name="cBuffType">バフ種別</param>
		public static bool ScaleMustNoDecimal(byte cBuffType)
		{
			_DRAWEQUIPBUFF_ data = GetData (cBuffType);
			return data != null && data.bNoDecimal;
		}
	};

	/// <summary>
	/// 能力値の計算
	/// </summary>
	public class CalculationsData
	{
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

			if(cEquipType == _EQUIPDATA_.CLOTH)
			{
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
			if(cEquipType == _EQUIPDATA_.CLOTH)
			{
				return fBase * uARein * fARate + fAdd;
			}
			return fBase * uWRein * fWRate + fAdd;
		}
	}
}
