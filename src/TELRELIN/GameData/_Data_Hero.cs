/*
 * Hero table, hero report lines, and the count of party positions. The line picker looks up the
 * row by hero group id and draws from a Random shared by all calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
	/// <summary>
	/// 英雄データ（IDは英雄XID）
	/// </summary>
	public class _HERODATA_ : _GAMEDATA_<_HERODATA_>
	{
		public string pName = GetString ("name");
		//ランク（1から）
		public byte cRank = GetByte ("rank");
		//英雄グループ（_HEROGROUPDATA_のID）
		public uint uPicid = GetUInt ("pic_id");
		//覚醒した英雄か
		public bool bAwake = (GetInt ("awake") == 1);

		//Lv1の能力値
		public int nATK = GetInt ("atk");
		public int nDEF = GetInt ("def");
		public int nHP = GetInt ("hp");
		public float fCRIT = GetFloat ("crit");
		//Lvが1上がるごとの上昇率（Lv1の値に対して）
		public float fGrow = GetFloat ("grow");

		/// <summary>
		/// ランク表示のスプライト名を取得する
		/// </summary>
		/// <returns>rank{ランク}_{国}</returns>
		/// <param name="cRank">ランク</param>
		/// <param name="pCountry">国の文字列</param>
		public static string GetPicName(byte cRank, string pCountry)
		{
			// Example: rank 3 with country "A" gives "rank3_A".
			return string.Format ("rank{0}_{1}", cRank, pCountry);
		}
	};

	/// <summary>
	/// 英雄の報告セリフ（IDは英雄グループ）
	/// </summary>
	public class _REPORTTALK_ : _GAMEDATA_<_REPORTTALK_>
	{
		//セリフ（'/'区切り）。n番目はボイスpush0(n+1)
		public List<string> pText = new List<string>(GetStringArray ("text"));

		/// <summary>
		/// Shared by every call, so the draws follow one sequence.
		/// </summary>
		private static System.Random m_Random = new System.Random();

		/// <summary>
		/// セリフをランダムに一つ選ぶ
		/// </summary>
		/// <returns>pTextの添字。データが無いときは0</returns>
		/// <param name="uPicID">英雄グループID</param>
		public static int GetReportTalkRandomIndex(uint uPicID)
		{
			_REPORTTALK_ data = GetData (uPicID);
			if(data == null) return 0;

			// Random.Next(n) returns 0 to n - 1, and 0 when the row has no lines, so an index of 0
			// does not prove a line exists. The caller must check pText.Count before indexing.
			return m_Random.Next (data.pText.Count);
		}
	};

	/// <summary>
	/// パーティーの位置
	/// </summary>
	public enum _PARTY_POS_DEFINE_ : byte
	{
		_MAX_POS_ = 7,		//位置の数（CTeamPos.Main_1 - Addendum_1）
	};
}
