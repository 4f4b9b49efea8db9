using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace TELRELIN.GameData
{
	/// <summary>
	/// Row reader of the game-data tables. A table is a tab-separated text file under
	/// Resources/GameData/, its first line the column names; the field initialisers of a table
	/// class read the row being loaded by column name.
	/// </summary>
	public class _GAMEDATA_
	{
		protected static Hashtable m_Row;

		/// <summary>Reads Resources/GameData/<paramref name="name"/> into one Hashtable a row.</summary>
		public static List<Hashtable> ReadTable(string name)
		{
			TextAsset asset = Resources.Load<TextAsset>("GameData/" + name);
			if (asset == null) return null;
			List<Hashtable> rows = new List<Hashtable>();
			string[] lines = asset.text.Replace("\r", "").Split('\n');
			string[] columns = lines[0].Split('\t');
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Length == 0) continue;
				string[] cells = lines[i].Split('\t');
				Hashtable row = new Hashtable();
				for (int c = 0; c < columns.Length && c < cells.Length; c++) row[columns[c]] = cells[c];
				rows.Add(row);
			}
			return rows;
		}

		public static string GetString(string name, string def = "")
		{
			string value = m_Row == null ? null : m_Row[name] as string;
			return string.IsNullOrEmpty(value) ? def : value;
		}

		public static byte GetByte(string name) { return (byte)GetUInt(name); }
		public static int GetInt(string name) { return int.Parse(GetString(name, "0")); }
		public static uint GetUInt(string name, uint def = 0) { return uint.Parse(GetString(name, def.ToString())); }
		public static float GetFloat(string name) { return float.Parse(GetString(name, "0"), CultureInfo.InvariantCulture); }

		/// <summary>Columns name1 .. name<paramref name="count"/>.</summary>
		public static uint[] GetUIntToArray(string name, int count)
		{
			uint[] values = new uint[count];
			for (int i = 0; i < count; i++) values[i] = GetUInt(name + (i + 1));
			return values;
		}

		/// <summary>One column of values separated by '/'.</summary>
		public static string[] GetStringArray(string name)
		{
			string value = GetString(name);
			return value.Length == 0 ? new string[0] : value.Split('/');
		}

		public static byte[] GetByteToArray(string name) { return Array.ConvertAll(GetStringArray(name), byte.Parse); }
		public static int[] GetIntArray(string name) { return Array.ConvertAll(GetStringArray(name), int.Parse); }
		public static uint[] GetUIntArray(string name) { return Array.ConvertAll(GetStringArray(name), uint.Parse); }
	}

	/// <summary>A table keyed by <typeparamref name="K"/>.</summary>
	public class _GAMEDATA_<K, T> : _GAMEDATA_ where T : new()
	{
		public delegate bool GetKey(out K key);

		protected static Dictionary<K, T> m_Data = new Dictionary<K, T>();

		/// <summary>Builds one T a row whose key <paramref name="getKey"/> accepts.</summary>
		public static void Load(List<Hashtable> Data_list, GetKey getKey)
		{
			m_Data.Clear();
			if (Data_list == null) return;
			foreach (Hashtable row in Data_list)
			{
				m_Row = row;
				K key;
				if (getKey(out key)) m_Data[key] = new T();
			}
			m_Row = null;
		}

		public static T GetData(K key)
		{
			T data;
			return m_Data.TryGetValue(key, out data) ? data : default(T);
		}

		public static List<T> GetDataList() { return new List<T>(m_Data.Values); }
	}

	/// <summary>A table keyed by its "id" column.</summary>
	public class _GAMEDATA_<T> : _GAMEDATA_<uint, T> where T : new()
	{
		public uint id = GetUInt("id");

		public static void Load(List<Hashtable> Data_list) { Load(Data_list, GetID); }

		static bool GetID(out uint key)
		{
			key = GetUInt("id");
			return true;
		}
	}
}
