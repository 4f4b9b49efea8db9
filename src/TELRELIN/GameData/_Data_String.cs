/*
 * Text table looked up by id, with an empty string for an unknown id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
	/// <summary>
	/// 文字列データ
	/// 画面・通知に出す文言（string.Formatの{0}などを含む）
	/// </summary>
	public class _STRINGDATA_ : _GAMEDATA_<_STRINGDATA_>
	{
		/// <summary>
		/// An empty or missing column also reads as an empty string.
		/// </summary>
		public string pString = GetString ("string");

		/// <summary>
		/// 指定IDの文言を取得する
		/// </summary>
		/// <returns>文言。IDが無いときは空文字</returns>
		/// <param name="uID">文字列ID</param>
		public static string GetString(uint uID)
		{
			_STRINGDATA_ data = GetData (uID);
			if(data == null) return string.Empty;

			return data.pString;
		}
	}
}
