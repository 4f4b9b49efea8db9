/*
 * Map, wave and boss tables. Two fill methods derive map AP totals and item drop lists from the
 * wave rows. They must run after the maps, items and waves are loaded, and again after any of
 * those reloads, since Load replaces every object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
	/// <summary>
	/// マップデータ
	/// </summary>
	public class _MAPDATA_ : _GAMEDATA_<_MAPDATA_>
	{
		/// <summary>消費AP（_WAVEDATA_.Fill_MAPDATA_でウェーブの合計を入れる）</summary>
		public int nCostAP;
	};

	/// <summary>
	/// ウェーブデータ（マップ内の一戦ずつ）
	/// </summary>
	public class _WAVEDATA_ : _GAMEDATA_<_WAVEDATA_>
	{
		public uint uMap = GetUInt ("map");
		public int nCostAP = GetInt ("ap");
		//落とす道具
		public uint[] uDropItems = GetUIntArray ("drop");

		/// <summary>
		/// 各マップの消費APを、そのマップのウェーブの消費APの合計にする
		/// </summary>
		public static void Fill_MAPDATA_()
		{
			foreach(_MAPDATA_ map in _MAPDATA_.GetDataList ())
			{
				// Zeroing first keeps a second call from adding the totals twice.
				map.nCostAP = 0;
			}

			foreach(_WAVEDATA_ wave in GetDataList ())
			{
				_MAPDATA_ map = _MAPDATA_.GetData (wave.uMap);
				if(map == null) continue;

				// Example: waves costing 5, 5 and 10 on one map give it 20. Waves naming an
				// unknown map are skipped.
				map.nCostAP += wave.nCostAP;
			}
		}

		/// <summary>
		/// 各道具に、それを落とすマップの一覧を入れる
		/// </summary>
		public static void Fill_ITEMDATA_()
		{
			foreach(_ITEMDATA_ item in _ITEMDATA_.GetDataList ())
			{
				item.cDropMap.Clear ();
			}

			foreach(_WAVEDATA_ wave in GetDataList ())
			{
				foreach(uint uItem in wave.uDropItems)
				{
					_ITEMDATA_ item = _ITEMDATA_.GetData (uItem);
					if(item == null) continue;

					// Several waves of one map may drop the same item; the check keeps each map
					// once.
					if(!item.cDropMap.Contains (wave.uMap))
					{
						item.cDropMap.Add (wave.uMap);
					}
				}
			}
		}
	};

	/// <summary>
	/// 追加ボス
	/// </summary>
	public class _ADDENDUMBOSSDATA_ : _GAMEDATA_<_ADDENDUMBOSSDATA_>
	{
		//英雄グループ（_HEROGROUPDATA_のID）
		public uint uPicID = GetUInt ("pic_id");
		//覚醒段階（0 = なし）
		public byte cAwaken = GetByte ("awaken");
	};

	/// <summary>
	/// ボス戦の結果
	/// </summary>
	public enum _BOSS_RESULT_DEFINE_ : byte
	{
		_BOSS_MISSION_FAIL = 1,		//戦闘の検証に失敗
		_BOSS_HINT_FAIL = 2,		//挑戦できない
	};

	/// <summary>
	/// 壁突破戦（連続挑戦）の結果
	/// </summary>
	public enum _HITWALL_RESULT_DEFINE_ : byte
	{
		_HITWALL_SUCCESS = 0,
		_HITWALL_MISSION_FAIL = 1,	//戦闘の検証に失敗
		_HITWALL_HINT_FAIL = 2,		//挑戦できない
	};
}
