/*
 * Defines the wire messages for the point collection feature. Every class derives from
 * ProtocolBase and sets its ID in the constructor. Where a class overrides PackMembers and
 * UnpackMembers, both handle the base fields first and then the class's own fields in one fixed
 * order. Classes whose names start with C2M add no fields of their own. Some response classes also
 * override DefaultToString and DefaultParse for a comma-separated text form, with the base part in
 * braces; most carry a bResult byte whose values are listed in a nested ResultType enum.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Adds no fields, so packing it writes only the base part. Several responses embed it, so they
	/// carry its base fields.
	/// </summary>
	public class DB_POINTCOLLECTION_DATA : ProtocolBase
	{
		public DB_POINTCOLLECTION_DATA()
		{
			ID = ProtocolID.DB_POINTCOLLECTION_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		/// <summary>
		/// Wraps the base text in braces and adds a comma: base text "a" gives "{a},", and an empty
		/// base gives "{},". DefaultParse below expects this exact shape.
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			return p;
		}

		/// <summary>
		/// An empty string succeeds without consuming anything. Text that does not start with '{'
		/// also returns true and is left untouched.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				// The leading brace is stripped before the base parses, so the base sees only its
				// own text.
				if(!base.DefaultParse(ref p)) return false;
				// Skips past the first "}," left after the base has parsed, which closes the block
				// written by DefaultToString. If none is found, p stays where the base left it.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			return true;
		}
	}

	/// <summary>
	/// Holds four DB_HERO_DATA slots. All four methods below handle them in the same order: UF, UB,
	/// DF, DB.
	/// </summary>
	public class DB_POINTCOLLECTION_DEF_HERO : ProtocolBase
	{
		public DB_HERO_DATA cHeroData_UF = new DB_HERO_DATA();
		public DB_HERO_DATA cHeroData_UB = new DB_HERO_DATA();
		public DB_HERO_DATA cHeroData_DF = new DB_HERO_DATA();
		public DB_HERO_DATA cHeroData_DB = new DB_HERO_DATA();

		public DB_POINTCOLLECTION_DEF_HERO()
		{
			ID = ProtocolID.DB_POINTCOLLECTION_DEF_HERO;
		}

		/// <summary>
		/// The order here must match UnpackMembers exactly, since the unpacker reads the slots by
		/// position with no tags.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(cHeroData_UF);
			packer.PackProtocolBase(cHeroData_UB);
			packer.PackProtocolBase(cHeroData_DF);
			packer.PackProtocolBase(cHeroData_DB);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Assigns the objects returned by GetProtocolBase, replacing the instances created by
			// the field initializers.
			cHeroData_UF = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			cHeroData_UB = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			cHeroData_DF = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			cHeroData_DB = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Each hero's ToString text is wrapped in braces and followed by a comma, matching
			// what ParseProtocol reads back in DefaultParse.
			p += "{" + cHeroData_UF.ToString() + "}" + ",";
			p += "{" + cHeroData_UB.ToString() + "}" + ",";
			p += "{" + cHeroData_DF.ToString() + "}" + ",";
			p += "{" + cHeroData_DB.ToString() + "}" + ",";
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
			// Returns false at the first slot that fails, leaving p partly consumed and any later
			// slots as they were set before.
			if (!ParseProtocol<DB_HERO_DATA>(ref p, out cHeroData_UF)) return false;
			if (!ParseProtocol<DB_HERO_DATA>(ref p, out cHeroData_UB)) return false;
			if (!ParseProtocol<DB_HERO_DATA>(ref p, out cHeroData_DF)) return false;
			if (!ParseProtocol<DB_HERO_DATA>(ref p, out cHeroData_DB)) return false;
			return true;
		}
	}

	/// <summary>
	/// Carries only the base fields and its ID, so packing it writes nothing beyond the base.
	/// </summary>
	public class C2M_GetPointCollection : ProtocolBase
	{
		public C2M_GetPointCollection()
		{
			ID = ProtocolID.C2M_GetPointCollection;
		}
	}

	public class M2C_GetPointCollection : ProtocolBase
	{
		/// <summary>
		/// Holds a ResultType value stored as its underlying byte.
		/// </summary>
		public byte		bResult;
		public int		iActID;
		public DB_POINTCOLLECTION_DATA cPointCollectionData = new DB_POINTCOLLECTION_DATA();
		public int		iMyRank;
		public long		lEndTime;
		public int		iBannerPic;
		public RANKING_DATA cChampionData = new RANKING_DATA();
		public string		cChampionTalk;

		public M2C_GetPointCollection()
		{
			ID = ProtocolID.M2C_GetPointCollection;
		}

		/// <summary>
		/// The values count up from 0, so GETDATA_SUCCESS_TIME_OVER is 1 and FAIL_NOT_MAP is 2.
		/// </summary>
		public enum ResultType : byte { GETDATA_SUCCESS = 0, GETDATA_SUCCESS_TIME_OVER, FAIL_NOT_MAP }

		/// <summary>
		/// Write order: result, iActID, the point collection data, iMyRank, lEndTime as 64 bits,
		/// iBannerPic, champion data, then the talk string. UnpackMembers reads the same sequence.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.Pack_int32(iActID);
			packer.PackProtocolBase(cPointCollectionData);
			packer.Pack_int32(iMyRank);
			packer.Pack_int64(lEndTime);
			packer.Pack_int32(iBannerPic);
			packer.PackProtocolBase(cChampionData);
			packer.Pack_string(cChampionTalk);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			iActID = Unpacker.Get_int32();
			cPointCollectionData = Unpacker.GetProtocolBase<DB_POINTCOLLECTION_DATA>();
			iMyRank = Unpacker.Get_int32();
			lEndTime = Unpacker.Get_int64();
			iBannerPic = Unpacker.Get_int32();
			// cChampionData is replaced by the unpacked RANKING_DATA before the final string is
			// read.
			cChampionData = Unpacker.GetProtocolBase<RANKING_DATA>();
			cChampionTalk = Unpacker.Get_string();
		}
	}

	public class C2M_GetPointCollectionDef : ProtocolBase
	{
		public C2M_GetPointCollectionDef()
		{
			ID = ProtocolID.C2M_GetPointCollectionDef;
		}
	}

	public class M2C_GetPointCollectionDef : ProtocolBase
	{
		public byte		bResult;
		public DB_POINTCOLLECTION_DEF_HERO cDefHeros = new DB_POINTCOLLECTION_DEF_HERO();

		public M2C_GetPointCollectionDef()
		{
			ID = ProtocolID.M2C_GetPointCollectionDef;
		}

		/// <summary>
		/// The values run 0 to 5, so GETDATA_SUCCESS_AND_UPDATE, the second success value, is 5.
		/// </summary>
		public enum ResultType : byte { GETDATA_SUCCESS = 0, FAIL_STATE_ERROR, FAIL_NOT_MAP, FAIL_PARTY_ALL_DEAD, FAIL_NO_ENOUGH_AP, GETDATA_SUCCESS_AND_UPDATE }

		/// <summary>
		/// Only the result byte and the nested defender heroes are sent. The defender block is
		/// itself four heroes packed in a fixed order.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(cDefHeros);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			cDefHeros = Unpacker.GetProtocolBase<DB_POINTCOLLECTION_DEF_HERO>();
		}
	}

	public class C2M_BuyPointCollectionAP : ProtocolBase
	{
		public C2M_BuyPointCollectionAP()
		{
			ID = ProtocolID.C2M_BuyPointCollectionAP;
		}
	}

	public class M2C_BuyPointCollectionAP : ProtocolBase
	{
		public byte		bResult;
		public DB_POINTCOLLECTION_DATA cPointCollectionData = new DB_POINTCOLLECTION_DATA();
		/// <summary>
		/// Starts as an empty array rather than null, so an unset list packs with a length of zero.
		/// </summary>
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public M2C_PointsData cPointsData = new M2C_PointsData();

		public M2C_BuyPointCollectionAP()
		{
			ID = ProtocolID.M2C_BuyPointCollectionAP;
		}

		/// <summary>
		/// BUY_CP_SUCCESS is 0 and FAIL_NO_ENOUGH_DIAMOND is 4.
		/// </summary>
		public enum ResultType : byte { BUY_CP_SUCCESS = 0, FAIL_STATE_ERROR, FAIL_NOT_MAP, FAIL_NO_ENOUGH_AP, FAIL_NO_ENOUGH_DIAMOND }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(cPointCollectionData);
			// The item array sits between the point collection data and the points data.
			// UnpackMembers reads it in the same position with GetArray_ProtocolBase.
			packer.PackArray(aAllItems);
			packer.PackProtocolBase(cPointsData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			cPointCollectionData = Unpacker.GetProtocolBase<DB_POINTCOLLECTION_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			cPointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
		}
	}

	public class C2M_GetPointCollectionAccItem : ProtocolBase
	{
		public C2M_GetPointCollectionAccItem()
		{
			ID = ProtocolID.C2M_GetPointCollectionAccItem;
		}
	}

	public class M2C_GetPointCollectionAccItem : ProtocolBase
	{
		public byte		bResult;
		public DB_POINTCOLLECTION_DATA cPointCollectionData = new DB_POINTCOLLECTION_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		itemID;

		public M2C_GetPointCollectionAccItem()
		{
			ID = ProtocolID.M2C_GetPointCollectionAccItem;
		}

		/// <summary>
		/// The values run 0 to 4, in declared order.
		/// </summary>
		public enum ResultType : byte { szSUCCESS = 0, szFAIL_NO_MAP, szFAIL_STATE_ERROR, szFAIL_NOT_OPEN, szFAIL_NO_ENOUGH_TIEM }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(cPointCollectionData);
			packer.PackArray(aAllItems);
			// itemID is unsigned, so it is packed with Pack_uint32 and read back with Get_uint32.
			packer.Pack_uint32(itemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			cPointCollectionData = Unpacker.GetProtocolBase<DB_POINTCOLLECTION_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			itemID = Unpacker.Get_uint32();
		}
	}

	public class C2M_GetPointCollectionRankReward : ProtocolBase
	{
		public C2M_GetPointCollectionRankReward()
		{
			ID = ProtocolID.C2M_GetPointCollectionRankReward;
		}
	}

	public class M2C_GetPointCollectionRankReward : ProtocolBase
	{
		public byte		bResult;
		public DB_POINTCOLLECTION_DATA cPointCollectionData = new DB_POINTCOLLECTION_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		itemID;

		public M2C_GetPointCollectionRankReward()
		{
			ID = ProtocolID.M2C_GetPointCollectionRankReward;
		}

		/// <summary>
		/// GETDATA_SUCCESS is 0, and each later value counts up by one through FAIL_GETED at 4.
		/// </summary>
		public enum ResultType : byte { GETDATA_SUCCESS = 0, FAIL_RANK_NOT_ENOUGH, Fail_STATE_ERROR, FAIL_NOT_MAP, FAIL_GETED }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(cPointCollectionData);
			packer.PackArray(aAllItems);
			packer.Pack_uint32(itemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			cPointCollectionData = Unpacker.GetProtocolBase<DB_POINTCOLLECTION_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			itemID = Unpacker.Get_uint32();
		}
	}

	public class C2M_PointCollectionCreateBattle : ProtocolBase
	{
		public C2M_PointCollectionCreateBattle()
		{
			ID = ProtocolID.C2M_PointCollectionCreateBattle;
		}
	}

	/// <summary>
	/// Has no nested ResultType, so bResult is only a plain byte here.
	/// </summary>
	public class M2C_PointCollectionCreateBattle : ProtocolBase
	{
		public byte		bResult;
		public int		nSeed;
		/// <summary>
		/// Starts empty rather than null. It is packed as a uint array and read back with
		/// GetArray_uint32.
		/// </summary>
		public uint[] uPlayerTechDataIDs = new uint[0];
		public DB_HERO_DATA cPlayerHeroFU = new DB_HERO_DATA();
		public DB_HERO_DATA cPlayerHeroBU = new DB_HERO_DATA();
		public DB_HERO_DATA cPlayerHeroFD = new DB_HERO_DATA();
		public DB_HERO_DATA cPlayerHeroBD = new DB_HERO_DATA();
		/// <summary>
		/// The player's four heroes are followed by the full four-hero defender block. Both binary
		/// methods and both text methods keep this order.
		/// </summary>
		public DB_POINTCOLLECTION_DEF_HERO cDefHero = new DB_POINTCOLLECTION_DEF_HERO();

		public M2C_PointCollectionCreateBattle()
		{
			ID = ProtocolID.M2C_PointCollectionCreateBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.Pack_int32(nSeed);
			packer.PackArray(uPlayerTechDataIDs);
			packer.PackProtocolBase(cPlayerHeroFU);
			packer.PackProtocolBase(cPlayerHeroBU);
			packer.PackProtocolBase(cPlayerHeroFD);
			packer.PackProtocolBase(cPlayerHeroBD);
			packer.PackProtocolBase(cDefHero);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			nSeed = Unpacker.Get_int32();
			uPlayerTechDataIDs = Unpacker.GetArray_uint32();
			cPlayerHeroFU = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			cPlayerHeroBU = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			cPlayerHeroFD = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			cPlayerHeroBD = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			cDefHero = Unpacker.GetProtocolBase<DB_POINTCOLLECTION_DEF_HERO>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// bResult and nSeed are written as lowercase hex without a prefix: nSeed 255 gives
			// "ff,", and a negative seed such as -1 gives its two's-complement form "ffffffff".
			p += bResult.ToString("x") + ",";
			p += nSeed.ToString("x") + ",";
			p += ArrayToString(uPlayerTechDataIDs) + ",";
			p += "{" + cPlayerHeroFU.ToString() + "}" + ",";
			p += "{" + cPlayerHeroBU.ToString() + "}" + ",";
			p += "{" + cPlayerHeroFD.ToString() + "}" + ",";
			p += "{" + cPlayerHeroBD.ToString() + "}" + ",";
			p += "{" + cDefHero.ToString() + "}" + ",";
			return p;
		}

		/// <summary>
		/// Handles the base block as the other DefaultParse methods do, then reads the fields in
		/// the order DefaultToString wrote them. It stops with false at the first field that fails.
		/// </summary>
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
			if (!ParseByte(ref p, ref bResult)) return false;
			if (!ParseInt(ref p, ref nSeed)) return false;
			if (!ParseArray(ref p, out uPlayerTechDataIDs)) return false;
			if (!ParseProtocol<DB_HERO_DATA>(ref p, out cPlayerHeroFU)) return false;
			if (!ParseProtocol<DB_HERO_DATA>(ref p, out cPlayerHeroBU)) return false;
			if (!ParseProtocol<DB_HERO_DATA>(ref p, out cPlayerHeroFD)) return false;
			if (!ParseProtocol<DB_HERO_DATA>(ref p, out cPlayerHeroBD)) return false;
			if (!ParseProtocol<DB_POINTCOLLECTION_DEF_HERO>(ref p, out cDefHero)) return false;
			return true;
		}
	}

	/// <summary>
	/// Sends only its ID and base fields.
	/// </summary>
	public class C2M_PointCollectionVerifyBattle : ProtocolBase
	{
		public C2M_PointCollectionVerifyBattle()
		{
			ID = ProtocolID.C2M_PointCollectionVerifyBattle;
		}
	}

	/// <summary>
	/// Has no nested ResultType.
	/// </summary>
	public class M2C_PointCollectionVerifyBattle : ProtocolBase
	{
		public byte		bResult;
		public bool		bWin;
		public int		iReward;

		public M2C_PointCollectionVerifyBattle()
		{
			ID = ProtocolID.M2C_PointCollectionVerifyBattle;
		}

		/// <summary>
		/// Write order is result byte, bWin as a boolean, then iReward as 32 bits, matching
		/// UnpackMembers.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.Pack_boolean(bWin);
			packer.Pack_int32(iReward);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			bWin = Unpacker.Get_boolean();
			iReward = Unpacker.Get_int32();
		}
	}
}
