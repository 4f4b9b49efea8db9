/*
 * Defines the binary and text forms of challenge messages. Two small records, DB_CHALLENGE_DATA
 * and DB_CHALLENGE_MAP_DATA, each hold one uint32 map identifier and support both
 * PackMembers/UnpackMembers and a comma-separated hex text form. CHALLENGE_CREATE_BATTLE combines
 * a seed, a uint32 array, hero records and a map record, and M2C_ChallengeCreateBattle nests it
 * whole. Most C2M_ classes carry a single uint32 map ID. Apart from M2C_LoadChallengeData, each
 * M2C_ class starts with a result byte followed by nested records or arrays in a fixed order that
 * UnpackMembers must mirror.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class DB_CHALLENGE_DATA : ProtocolBase
	{
		public uint		uSpMapID;

		public DB_CHALLENGE_DATA()
		{
			ID = ProtocolID.DB_CHALLENGE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uSpMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uSpMapID = Unpacker.Get_uint32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Numbers are written in lowercase hex without a prefix, so uSpMapID 255 becomes "ff"
			// and a record whose base text is empty reads "{},ff,".
			p += uSpMapID.ToString("x") + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// An empty string counts as success and leaves uSpMapID unchanged.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// After the base part is skipped, the next field is read from the front of p; the text
			// it has to accept is the hex form written by DefaultToString, and a false result
			// aborts the whole parse.
			if (!ParseUInt(ref p, ref uSpMapID)) return false;
			return true;
		}
	}

	public class DB_CHALLENGE_MAP_DATA : ProtocolBase
	{
		public uint		uMapID;

		public DB_CHALLENGE_MAP_DATA()
		{
			ID = ProtocolID.DB_CHALLENGE_MAP_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Same encoding as DB_CHALLENGE_DATA: one hex value after the braced base part, so
			// both records have identical text layouts.
			p += uMapID.ToString("x") + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			if (!ParseUInt(ref p, ref uMapID)) return false;
			return true;
		}
	}

	public class M2C_LoadChallengeData : ProtocolBase
	{
		/// <summary>
		/// Empty by default, so an unfilled message packs as an empty list; this class has no
		/// result byte, only the array.
		/// </summary>
		public DB_CHALLENGE_DATA[] aChallenges = new DB_CHALLENGE_DATA[0];

		public M2C_LoadChallengeData()
		{
			ID = ProtocolID.M2C_LoadChallengeData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(aChallenges);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aChallenges = Unpacker.GetArray_ProtocolBase<DB_CHALLENGE_DATA>();
		}
	}

	public class C2M_GetChallengeMapData : ProtocolBase
	{
		public C2M_GetChallengeMapData()
		{
			ID = ProtocolID.C2M_GetChallengeMapData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}
	}

	public class M2C_GetChallengeMapData : ProtocolBase
	{
		public byte		cResult;
		/// <summary>
		/// Default instance means the reply always has a nested record to pack, even if only
		/// cResult was set.
		/// </summary>
		public DB_CHALLENGE_DATA aChallengeData = new DB_CHALLENGE_DATA();

		public M2C_GetChallengeMapData()
		{
			ID = ProtocolID.M2C_GetChallengeMapData;
		}

		/// <summary>
		/// Only the value 0 is named; any other cResult has no member in this enum.
		/// </summary>
		public enum ResultType : byte { GETDATA_SUCCESS = 0 }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aChallengeData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aChallengeData = Unpacker.GetProtocolBase<DB_CHALLENGE_DATA>();
		}
	}

	public class C2M_GetChallengeMissionData : ProtocolBase
	{
		public uint		uMapID;

		public C2M_GetChallengeMissionData()
		{
			ID = ProtocolID.C2M_GetChallengeMissionData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
		}
	}

	public class M2C_GetChallengeMissionData : ProtocolBase
	{
		public byte		cResult;

		public M2C_GetChallengeMissionData()
		{
			ID = ProtocolID.M2C_GetChallengeMissionData;
		}

		/// <summary>
		/// Same single named value as M2C_GetChallengeMapData.ResultType, declared separately for
		/// this class.
		/// </summary>
		public enum ResultType : byte { GETDATA_SUCCESS = 0 }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
		}
	}

	public class CHALLENGE_CREATE_BATTLE : ProtocolBase
	{
		public int		nSeed;
		/// <summary>
		/// Plain uint32 array packed with PackArray and read back with GetArray_uint32.
		/// </summary>
		public uint[] uPlayerTechDataIDs = new uint[0];
		public DB_HERO_DATA[] cPlayerHeros = new DB_HERO_DATA[0];
		public DB_CHALLENGE_MAP_DATA aChallengeMapData = new DB_CHALLENGE_MAP_DATA();

		public CHALLENGE_CREATE_BATTLE()
		{
			ID = ProtocolID.CHALLENGE_CREATE_BATTLE;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Field order on the wire is seed, tech IDs, heroes, then the map record;
			// UnpackMembers and DefaultParse both follow this order.
			packer.Pack_int32(nSeed);
			packer.PackArray(uPlayerTechDataIDs);
			packer.PackArray(cPlayerHeros);
			packer.PackProtocolBase(aChallengeMapData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nSeed = Unpacker.Get_int32();
			uPlayerTechDataIDs = Unpacker.GetArray_uint32();
			cPlayerHeros = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			aChallengeMapData = Unpacker.GetProtocolBase<DB_CHALLENGE_MAP_DATA>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Signed values print as two's-complement hex, so an nSeed of -1 becomes "ffffffff"
			// and 16 becomes "10".
			p += nSeed.ToString("x") + ",";
			p += ArrayToString(uPlayerTechDataIDs) + ",";
			p += ArrayToString(cPlayerHeros) + ",";
			// The nested map record's ToString() text is wrapped in its own braces so
			// ParseProtocol can read it back as a single field.
			p += "{" + aChallengeMapData.ToString() + "}" + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// Each step consumes one field from the front of p; at the first failure the method
			// returns false, and fields before the failing one already hold their parsed values.
			if (!ParseInt(ref p, ref nSeed)) return false;
			if (!ParseArray(ref p, out uPlayerTechDataIDs)) return false;
			if (!ParseArray<DB_HERO_DATA>(ref p, out cPlayerHeros)) return false;
			if (!ParseProtocol<DB_CHALLENGE_MAP_DATA>(ref p, out aChallengeMapData)) return false;
			return true;
		}
	}

	public class C2M_ChallengeCreateBattle : ProtocolBase
	{
		public uint		uMapID;

		public C2M_ChallengeCreateBattle()
		{
			ID = ProtocolID.C2M_ChallengeCreateBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
		}
	}

	public class M2C_ChallengeCreateBattle : ProtocolBase
	{
		public byte		cResult;
		/// <summary>
		/// Default instance means a message built without a battle still packs a complete nested
		/// CHALLENGE_CREATE_BATTLE with a zero seed, empty arrays and a default map record.
		/// </summary>
		public CHALLENGE_CREATE_BATTLE pBattle = new CHALLENGE_CREATE_BATTLE();

		public M2C_ChallengeCreateBattle()
		{
			ID = ProtocolID.M2C_ChallengeCreateBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(pBattle);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			pBattle = Unpacker.GetProtocolBase<CHALLENGE_CREATE_BATTLE>();
		}
	}

	public class C2M_ChallengeVerifyBattle : ProtocolBase
	{
		public uint		uMapID;

		public C2M_ChallengeVerifyBattle()
		{
			ID = ProtocolID.C2M_ChallengeVerifyBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
		}
	}

	public class M2C_ChallengeVerifyBattle : ProtocolBase
	{
		public byte		cResult;
		public bool		bWin;
		public bool		bFirstWin;

		public M2C_ChallengeVerifyBattle()
		{
			ID = ProtocolID.M2C_ChallengeVerifyBattle;
		}

		/// <summary>
		/// SUCCESS is 0 and MAP_ERR takes the next value, 1.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, MAP_ERR }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			// Two booleans follow the result byte in this order; UnpackMembers reads bWin before
			// bFirstWin.
			packer.Pack_boolean(bWin);
			packer.Pack_boolean(bFirstWin);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			bWin = Unpacker.Get_boolean();
			bFirstWin = Unpacker.Get_boolean();
		}
	}

	public class C2M_GetChallengeAccItem : ProtocolBase
	{
		public uint		uSpMapID;

		public C2M_GetChallengeAccItem()
		{
			ID = ProtocolID.C2M_GetChallengeAccItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uSpMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uSpMapID = Unpacker.Get_uint32();
		}
	}

	public class M2C_GetChallengeAccItem : ProtocolBase
	{
		public byte		cResult;
		public DB_CHALLENGE_DATA aChallengeData = new DB_CHALLENGE_DATA();
		/// <summary>
		/// Empty by default so the variable-length item list packs as zero elements when nothing is
		/// set.
		/// </summary>
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		uItemID;

		public M2C_GetChallengeAccItem()
		{
			ID = ProtocolID.M2C_GetChallengeAccItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aChallengeData);
			packer.PackArray(aAllItems);
			// uItemID goes last, after the variable-length item array, so it can be read only once
			// the whole array has been consumed.
			packer.Pack_uint32(uItemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aChallengeData = Unpacker.GetProtocolBase<DB_CHALLENGE_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			uItemID = Unpacker.Get_uint32();
		}
	}

	public class C2M_GetChallengeAllItem : ProtocolBase
	{
		public uint		uSpMapID;

		public C2M_GetChallengeAllItem()
		{
			ID = ProtocolID.C2M_GetChallengeAllItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uSpMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uSpMapID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Same field layout as M2C_GetChallengeAccItem (result, challenge record, item array, item
	/// ID); the two differ only by protocol ID.
	/// </summary>
	public class M2C_GetChallengeAllItem : ProtocolBase
	{
		public byte		cResult;
		public DB_CHALLENGE_DATA aChallengeData = new DB_CHALLENGE_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		uItemID;

		public M2C_GetChallengeAllItem()
		{
			ID = ProtocolID.M2C_GetChallengeAllItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aChallengeData);
			packer.PackArray(aAllItems);
			packer.Pack_uint32(uItemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aChallengeData = Unpacker.GetProtocolBase<DB_CHALLENGE_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			uItemID = Unpacker.Get_uint32();
		}
	}
}
