/*
 * Workshop tech table and effect-type table. Load also records the top level of each tech line. It
 * relies on the rule that a line's levels have consecutive ids starting at its level-1 id.
 * GetTechBonus sums effect values over a list of owned techs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
	/// <summary>
	/// 工房の技術
	/// 同じ系統の各レベルは連番のID（Lv1のIDが系統のID）
	/// </summary>
	public class _WORKSHOPDATA_ : _GAMEDATA_<_WORKSHOPDATA_>
	{
		//工房の種類
		public enum SHOP_TYPE : byte
		{
			GUILD = 1,			//ギルド技術
		};

		public string pName = GetString ("name");
		public SHOP_TYPE ShopType = (SHOP_TYPE)GetByte ("shop_type");
		public byte cLv = GetByte ("lv");
		//習得に要る技術ポイント
		public uint uNeedTechPoint = GetUInt ("need_tech_point");

		//効果（_TACTICSDATA_のID）と値
		public uint uTactics = GetUInt ("tactics");
		public float fValue = GetFloat ("value");

		/// <summary>系統（Lv1の技術ID）別の最大レベル</summary>
		public static Dictionary<uint, byte> MaxTechLv = new Dictionary<uint, byte>();

		public static void Load(List<Hashtable> Data_list)
		{
			MaxTechLv.Clear ();

			// Called through the base type, because an unqualified Load here would call this
			// method again.
			_GAMEDATA_<_WORKSHOPDATA_>.Load (Data_list);

			foreach(_WORKSHOPDATA_ tech in GetDataList ())
			{
				uint uLine = tech.id + 1 - tech.cLv;
				byte cMax;
				if(!MaxTechLv.TryGetValue (uLine, out cMax) || cMax < tech.cLv)
				{
					MaxTechLv[uLine] = tech.cLv;
				}
			}
		}

		/// <summary>
		/// 技術の効果を効果別に合計する
		/// </summary>
		/// <returns>効果（_TACTICSDATA_のID）ごとの値の合計</returns>
		/// <param name="uTechIDs">技術ID</param>
		public static Dictionary<uint, float> GetTechBonus(uint[] uTechIDs)
		{
			Dictionary<uint, float> bonus = new Dictionary<uint, float>();
			foreach(uint uTechID in uTechIDs)
			{
				_WORKSHOPDATA_ tech = GetData (uTechID);
				if(tech == null) continue;

				float fValue;
				// An absent effect leaves fValue at 0, so the first tech just sets it. A repeated
				// tech id is counted again.
				bonus.TryGetValue (tech.uTactics, out fValue);
				bonus[tech.uTactics] = fValue + tech.fValue;
			}
			return bonus;
		}
	};

	/// <summary>
	/// 技術の効果の種類
	/// </summary>
	public class _TACTICSDATA_ : _GAMEDATA_<_TACTICSDATA_>
	{
		/// <summary>スキル注入の経験値</summary>
		public const uint TECH_FIELD_ITEM_INJECTION_EFFECT = 5;
	};
}
