/*
 * Defines the PvP and PvE messages and the two records they carry. Each class sets its ProtocolID
 * in its constructor. PackMembers writes the base class's members first and then the class's own
 * fields in declared order; UnpackMembers must read them back in exactly that order and with the
 * same types, or every later field is misread. Only DB_PVP_DATA and DB_PVE_DATA also override the
 * text form, which DefaultToString writes and DefaultParse reads back. Nested records and arrays
 * are replaced by fresh instances when a message is unpacked.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Record pairing a hero array with a point count, embedded in most of the PvP replies below;
	/// both the binary and the text form put cHeroDatas before iPvPPoint.
	/// </summary>
	public class DB_PVP_DATA : ProtocolBase
	{
		/// <summary>
		/// Starts as an empty array rather than null, so a record built without setting heroes
		/// still has an array to pack and to format.
		/// </summary>
		public DB_HERO_DATA[] cHeroDatas = new DB_HERO_DATA[0];
		public int		iPvPPoint;

		public DB_PVP_DATA()
		{
			ID = ProtocolID.DB_PVP_DATA;
		}

		/// <summary>
		/// Base members go first so the layout stays prefix-compatible with the base class; the two
		/// fields follow in the order UnpackMembers reads them.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(cHeroDatas);
			packer.Pack_int32(iPvPPoint);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Assigns the array the unpacker returns, replacing the initial empty one.
			cHeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			iPvPPoint = Unpacker.Get_int32();
		}

		/// <summary>
		/// Text form: the base text wrapped in braces, then each field followed by a comma. With
		/// empty base text and iPvPPoint = 255 the result ends "...,ff,", after "{}," and the hero
		/// array text.
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += ArrayToString(cHeroDatas) + ",";
			// Written in hex without a prefix (255 becomes "ff", 16 becomes "10"), so this text
			// only round-trips if ParseInt reads the same radix.
			p += iPvPPoint.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// Consumes p from the front and returns false at the first failure; fields parsed before
		/// that point keep their new values. Empty input returns true and changes nothing.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			// A leading '{' marks the base section: drop it, let the base parse, then skip just
			// past the first "},". Trace for "{},ff,": after dropping '{' p is "},ff,", find is 0,
			// and p becomes "ff,". If no "}," is found, p stays where the base parse left it.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// Fields are read in the same order DefaultToString wrote them; p is passed by ref so
			// each helper continues from where the previous one stopped.
			if (!ParseArray<DB_HERO_DATA>(ref p, out cHeroDatas)) return false;
			if (!ParseInt(ref p, ref iPvPPoint)) return false;
			return true;
		}
	}

	/// <summary>
	/// Record holding a single PvE point value, with the same binary and text pattern as
	/// DB_PVP_DATA. With empty base text, iPvEPoint = 4096 is written as "{},1000,".
	/// </summary>
	public class DB_PVE_DATA : ProtocolBase
	{
		public int		iPvEPoint;

		public DB_PVE_DATA()
		{
			ID = ProtocolID.DB_PVE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(iPvEPoint);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iPvEPoint = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += iPvEPoint.ToString("x") + ",";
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
			if (!ParseInt(ref p, ref iPvEPoint)) return false;
			return true;
		}
	}

	/// <summary>
	/// Carries no fields of its own, only the base members and its ID.
	/// </summary>
	public class C2M_GetPvPBattleData : ProtocolBase
	{
		public C2M_GetPvPBattleData()
		{
			ID = ProtocolID.C2M_GetPvPBattleData;
		}
	}

	/// <summary>
	/// Has no text override, so only its binary layout is defined here: result, the player record,
	/// the defender records, seven uint arrays and a 64-bit time, in that order.
	/// </summary>
	public class M2C_GetPvPBattleData : ProtocolBase
	{
		public byte		result;
		/// <summary>
		/// Starts as a fresh record so packing a message whose fields were never set still has an
		/// object to write.
		/// </summary>
		public DB_PVP_DATA playerPvPData = new DB_PVP_DATA();
		public DB_PVP_DATA[] defenderPvPDatas = new DB_PVP_DATA[0];
		public uint[] dRBuff = new uint[0];
		public uint[] dGBuff = new uint[0];
		public uint[] dBBuff = new uint[0];
		public uint[] dChinaBuff = new uint[0];
		public uint[] dIndiaBuff = new uint[0];
		public uint[] dJapanBuff = new uint[0];
		public uint[] dOtherBuff = new uint[0];
		public long		lChangeBuffTime;

		public M2C_GetPvPBattleData()
		{
			ID = ProtocolID.M2C_GetPvPBattleData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(playerPvPData);
			packer.PackArray(defenderPvPDatas);
			// The seven uint32 arrays are written back to back in the order dR, dG, dB, dChina,
			// dIndia, dJapan, dOther; UnpackMembers reads them in that same order, so reordering
			// one side alone swaps their contents.
			packer.PackArray(dRBuff);
			packer.PackArray(dGBuff);
			packer.PackArray(dBBuff);
			packer.PackArray(dChinaBuff);
			packer.PackArray(dIndiaBuff);
			packer.PackArray(dJapanBuff);
			packer.PackArray(dOtherBuff);
			packer.Pack_int64(lChangeBuffTime);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			playerPvPData = Unpacker.GetProtocolBase<DB_PVP_DATA>();
			defenderPvPDatas = Unpacker.GetArray_ProtocolBase<DB_PVP_DATA>();
			dRBuff = Unpacker.GetArray_uint32();
			dGBuff = Unpacker.GetArray_uint32();
			dBBuff = Unpacker.GetArray_uint32();
			dChinaBuff = Unpacker.GetArray_uint32();
			dIndiaBuff = Unpacker.GetArray_uint32();
			dJapanBuff = Unpacker.GetArray_uint32();
			dOtherBuff = Unpacker.GetArray_uint32();
			lChangeBuffTime = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// Sends a list of hero unique IDs as an int64 array. Their order passes through unchanged, and
	/// duplicates or an empty list are not checked here.
	/// </summary>
	public class C2M_SetPvPTeam : ProtocolBase
	{
		public long[] lHeroUniqIDs = new long[0];

		public C2M_SetPvPTeam()
		{
			ID = ProtocolID.C2M_SetPvPTeam;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(lHeroUniqIDs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lHeroUniqIDs = Unpacker.GetArray_int64();
		}
	}

	/// <summary>
	/// Its first three fields match M2C_GetPvPBattleData in type and order, but it has no buff
	/// arrays or time.
	/// </summary>
	public class M2C_SetPvPTeam : ProtocolBase
	{
		public byte		result;
		public DB_PVP_DATA playerPvPData = new DB_PVP_DATA();
		public DB_PVP_DATA[] defenderPvPDatas = new DB_PVP_DATA[0];

		public M2C_SetPvPTeam()
		{
			ID = ProtocolID.M2C_SetPvPTeam;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(playerPvPData);
			packer.PackArray(defenderPvPDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			playerPvPData = Unpacker.GetProtocolBase<DB_PVP_DATA>();
			defenderPvPDatas = Unpacker.GetArray_ProtocolBase<DB_PVP_DATA>();
		}
	}

	public class C2M_BuyPvPBattleCount : ProtocolBase
	{
		public C2M_BuyPvPBattleCount()
		{
			ID = ProtocolID.C2M_BuyPvPBattleCount;
		}
	}

	/// <summary>
	/// After the result byte and the PvP record comes a nested M2C_AccResData, packed as a whole
	/// protocol object.
	/// </summary>
	public class M2C_BuyPvPBattleCount : ProtocolBase
	{
		public byte		result;
		public DB_PVP_DATA playerPvPData = new DB_PVP_DATA();
		public M2C_AccResData aAccResData = new M2C_AccResData();

		public M2C_BuyPvPBattleCount()
		{
			ID = ProtocolID.M2C_BuyPvPBattleCount;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(playerPvPData);
			packer.PackProtocolBase(aAccResData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			playerPvPData = Unpacker.GetProtocolBase<DB_PVP_DATA>();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
		}
	}

	/// <summary>
	/// Two int32 values are followed by a nested PvP record; iCount is not range-checked here, so
	/// zero or negative counts are packed as given.
	/// </summary>
	public class C2M_BuyPvPArticle : ProtocolBase
	{
		public int		iArticleID;
		public int		iCount;
		public DB_PVP_DATA playerPvPData = new DB_PVP_DATA();

		public C2M_BuyPvPArticle()
		{
			ID = ProtocolID.C2M_BuyPvPArticle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(iArticleID);
			packer.Pack_int32(iCount);
			packer.PackProtocolBase(playerPvPData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iArticleID = Unpacker.Get_int32();
			iCount = Unpacker.Get_int32();
			playerPvPData = Unpacker.GetProtocolBase<DB_PVP_DATA>();
		}
	}

	public class M2C_BuyPvPArticle : ProtocolBase
	{
		public byte		result;
		public DB_PVP_DATA playerPvPData = new DB_PVP_DATA();

		public M2C_BuyPvPArticle()
		{
			ID = ProtocolID.M2C_BuyPvPArticle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(playerPvPData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			playerPvPData = Unpacker.GetProtocolBase<DB_PVP_DATA>();
		}
	}

	public class C2M_BuyPvEArticle : ProtocolBase
	{
		public int		iArticleID;
		public int		iCount;

		public C2M_BuyPvEArticle()
		{
			ID = ProtocolID.C2M_BuyPvEArticle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(iArticleID);
			packer.Pack_int32(iCount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iArticleID = Unpacker.Get_int32();
			iCount = Unpacker.Get_int32();
		}
	}

	public class M2C_BuyPvEArticle : ProtocolBase
	{
		/// <summary>
		/// Unlike the one-byte result in the other replies here, this one is an int32 and takes
		/// four bytes, so a reader expecting a byte would misread cMyPvEData.
		/// </summary>
		public int		iResult;
		public DB_PVE_DATA cMyPvEData = new DB_PVE_DATA();

		public M2C_BuyPvEArticle()
		{
			ID = ProtocolID.M2C_BuyPvEArticle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(iResult);
			packer.PackProtocolBase(cMyPvEData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iResult = Unpacker.Get_int32();
			cMyPvEData = Unpacker.GetProtocolBase<DB_PVE_DATA>();
		}
	}

	/// <summary>
	/// Both overrides only call the base, so the wire content is the same as if they were absent.
	/// </summary>
	public class C2M_PvEVerifyBattle : ProtocolBase
	{
		public C2M_PvEVerifyBattle()
		{
			ID = ProtocolID.C2M_PvEVerifyBattle;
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

	public class M2C_PvEVerifyBattle : ProtocolBase
	{
		/// <summary>
		/// The boolean is packed before the hero array, and UnpackMembers reads it in the same
		/// order.
		/// </summary>
		public bool		bWin;
		public DB_HERO_DATA[] cHeroDatas = new DB_HERO_DATA[0];

		public M2C_PvEVerifyBattle()
		{
			ID = ProtocolID.M2C_PvEVerifyBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_boolean(bWin);
			packer.PackArray(cHeroDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bWin = Unpacker.Get_boolean();
			cHeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
		}
	}
}
