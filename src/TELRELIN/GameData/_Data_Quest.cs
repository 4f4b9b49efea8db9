/*
 * Achievement and event-book tables, with a reward text built from string and item lookups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
	/// <summary>
	/// 実績データ
	/// </summary>
	public class _ACHIEVEMENT_ : _GAMEDATA_<_ACHIEVEMENT_>
	{
		//報酬
		public uint uMoney = GetUInt ("money");
		public uint uPoint = GetUInt ("point");
		/// <summary>
		/// Columns item1 to item3; a missing one reads as 0.
		/// </summary>
		public uint[] uItems = GetUIntToArray ("item", 3);

		/// <summary>
		/// 報酬の文言（例：Gold x100 Gems x5 Stamina potion）
		/// </summary>
		public string GetRewardString()
		{
			List<string> rewards = new List<string>();
			if(uMoney > 0)
			{
				rewards.Add (_STRINGDATA_.GetString (101) + " x" + uMoney);
			}
			if(uPoint > 0)
			{
				rewards.Add (_STRINGDATA_.GetString (102) + " x" + uPoint);
			}
			foreach(uint uItem in uItems)
			{
				// Ids with no item row are skipped, as are the zero amounts above.
				_ITEMDATA_ item = _ITEMDATA_.GetData (uItem);
				if(item == null) continue;

				rewards.Add (item.pName);
			}
			// Parts are joined by single spaces; no rewards give an empty string.
			return string.Join (" ", rewards.ToArray ());
		}
	};

	/// <summary>
	/// イベント図鑑
	/// </summary>
	public class _EVENTBOOKDATA_ : _GAMEDATA_<_EVENTBOOKDATA_>
	{
		//達成で得る道具
		public uint uItem = GetUInt ("item");
	};
}
