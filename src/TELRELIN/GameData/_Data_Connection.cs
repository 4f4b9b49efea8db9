/*
 * Two lookup tables: servers to connect to, keyed by id, and paid products, keyed by their product
 * string. Each field initialiser reads its column of the row that the table's Load is building, so
 * the objects only hold data when made through Load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
	/// <summary>
	/// 接続先サーバー
	/// </summary>
	public class _CONNECTION_ : _GAMEDATA_<_CONNECTION_>
	{
		//サーバー名
		public string pName = GetString ("name");
		public string pIP = GetString ("ip");
		public ushort wPort = (ushort)GetUInt ("port");

		/// <summary>
		/// 最新のサーバー（IDが最大のもの）を取得する
		/// </summary>
		public static _CONNECTION_ GetNewsetConnection()
		{
			_CONNECTION_ newest = null;
			foreach(_CONNECTION_ connection in GetDataList ())
			{
				// Ids are unique keys, so the largest id wins outright; an empty table returns
				// null.
				if(newest == null || connection.id > newest.id)
				{
					newest = connection;
				}
			}
			return newest;
		}
	}

	/// <summary>
	/// 課金商品（商品IDで引く）
	/// </summary>
	public class _IAB_ : _GAMEDATA_<string, _IAB_>
	{
		//販売形態
		public enum SALE_MODE : byte
		{
			_DAILY = 1,			//購入に期限つきの制限がある商品
		};

		public string pProduct = GetString ("product");
		public SALE_MODE saleMode = (SALE_MODE)GetByte ("sale_mode");

		public static void Load(List<Hashtable> Data_list)
		{
			Load (Data_list, GetProductKey);
		}

		private static bool GetProductKey(out string key)
		{
			key = GetString ("product");
			return key.Length != 0;
		}
	}
}
