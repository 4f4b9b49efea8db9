/*
 * Declares message classes on ProtocolBase. The C2M_ types add at most one byte field to the base.
 * The M2C_ types and the DB_ and HITWALL_ records carry result bytes and nested records. Every
 * constructor sets ID from the ProtocolID member of the same name. Serialization is positional:
 * PackMembers lets the base write first and then appends the fields, and UnpackMembers must read
 * them back in exactly that order, or every later value shifts. Four classes also have a text
 * form, where DefaultToString writes the base text in braces followed by comma-terminated values,
 * and DefaultParse consumes that same sequence from a string passed by ref.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Adds no fields of its own: pack, unpack and the text form all defer to ProtocolBase, so on
	/// the wire it takes exactly what the base writes. Most replies below embed it through
	/// PackProtocolBase and GetProtocolBase.
	/// </summary>
	public class DB_HITWALL_DATA : ProtocolBase
	{
		public DB_HITWALL_DATA()
		{
			ID = ProtocolID.DB_HITWALL_DATA;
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
		/// Wraps the base text in braces and ends with a comma. An empty base yields "{},", so the
		/// result contains a "}," marker in both branches, which DefaultParse relies on to find the
		/// end of the base block.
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
		/// Consumes this record's text from the front of p and leaves the rest in p for the caller.
		/// An empty string returns true without changing anything. Text that does not start with
		/// '{' skips the base step entirely.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// Once the leading brace is dropped and the base has parsed, this skips past the
				// first "}," left in p. If the base left "},rest", the search finds index 0 and p
				// becomes "rest". If no marker is found, p stays as the base left it.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			return true;
		}
	}

	/// <summary>
	/// Record with a single int32, iPicID, written after the base fields.
	/// </summary>
	public class DB_HITWALL_SCHEDULE_DATA : ProtocolBase
	{
		public int		iPicID;

		public DB_HITWALL_SCHEDULE_DATA()
		{
			ID = ProtocolID.DB_HITWALL_SCHEDULE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(iPicID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iPicID = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Hex without prefix or padding: iPicID = 26 gives "1a,", and -1 gives "ffffffff,"
			// because a negative int prints its two's-complement bits.
			p += iPicID.ToString("x") + ",";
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
			// Runs after the brace block in both branches, so text without a leading '{' is read
			// straight as iPicID.
			if (!ParseInt(ref p, ref iPicID)) return false;
			return true;
		}
	}

	/// <summary>
	/// Carries nothing beyond the base; the ID set in the constructor is all that tells it apart.
	/// </summary>
	public class C2M_GetHitWallData : ProtocolBase
	{
		public C2M_GetHitWallData()
		{
			ID = ProtocolID.C2M_GetHitWallData;
		}
	}

	/// <summary>
	/// Has no DefaultToString or DefaultParse override, so its text form is whatever ProtocolBase
	/// provides.
	/// </summary>
	public class M2C_GetHitWallData : ProtocolBase
	{
		public byte		cResult;
		public DB_HITWALL_SCHEDULE_DATA aHitWallScheduleData = new DB_HITWALL_SCHEDULE_DATA();
		public DB_HITWALL_DATA aHitWallData = new DB_HITWALL_DATA();
		public int		iMyRank;
		public long		lEndTime;
		public int		iReward;
		public RANKING_DATA cChampionData = new RANKING_DATA();
		/// <summary>
		/// Has no initializer, so it is null until assigned, whereas the nested records above start
		/// as fresh instances.
		/// </summary>
		public string		cChampionTalk;

		public M2C_GetHitWallData()
		{
			ID = ProtocolID.M2C_GetHitWallData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aHitWallScheduleData);
			packer.PackProtocolBase(aHitWallData);
			packer.Pack_int32(iMyRank);
			packer.Pack_int64(lEndTime);
			packer.Pack_int32(iReward);
			packer.PackProtocolBase(cChampionData);
			packer.Pack_string(cChampionTalk);
		}

		/// <summary>
		/// Reads in the same order PackMembers writes. Moving any line here without the matching
		/// change in PackMembers misaligns every field after it.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			// The value GetProtocolBase returns replaces the instance created by the field
			// initializer.
			aHitWallScheduleData = Unpacker.GetProtocolBase<DB_HITWALL_SCHEDULE_DATA>();
			aHitWallData = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
			iMyRank = Unpacker.Get_int32();
			lEndTime = Unpacker.Get_int64();
			iReward = Unpacker.Get_int32();
			cChampionData = Unpacker.GetProtocolBase<RANKING_DATA>();
			cChampionTalk = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Embedded in M2C_HitWallCreateBattle below. It has both the binary form and the text form,
	/// and the two walk the same five fields in the same order.
	/// </summary>
	public class HITWALL_CREATE_BATTLE : ProtocolBase
	{
		public uint		uMapID;
		public int		nSeed;
		/// <summary>
		/// Zero-length arrays rather than null, so a freshly constructed record already holds empty
		/// arrays.
		/// </summary>
		public uint[] uPlayerTechDataIDs = new uint[0];
		public DB_HERO_DATA[] cPlayerHeros = new DB_HERO_DATA[0];
		public DB_HITWALL_DATA aWallHitData = new DB_HITWALL_DATA();

		public HITWALL_CREATE_BATTLE()
		{
			ID = ProtocolID.HITWALL_CREATE_BATTLE;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uMapID);
			packer.Pack_int32(nSeed);
			// Both arrays go through the generic PackArray. The read side uses element-specific
			// readers: GetArray_uint32 for the IDs and GetArray_ProtocolBase for the hero records.
			packer.PackArray(uPlayerTechDataIDs);
			packer.PackArray(cPlayerHeros);
			packer.PackProtocolBase(aWallHitData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
			nSeed = Unpacker.Get_int32();
			uPlayerTechDataIDs = Unpacker.GetArray_uint32();
			cPlayerHeros = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			aWallHitData = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// With an empty base, uMapID = 255 and nSeed = 16, the text starts "{},ff,10," before
			// the arrays and the nested record.
			p += uMapID.ToString("x") + ",";
			p += nSeed.ToString("x") + ",";
			p += ArrayToString(uPlayerTechDataIDs) + ",";
			p += ArrayToString(cPlayerHeros) + ",";
			// The nested record is written as its ToString() inside an extra pair of braces plus a
			// comma. DefaultParse reads it back through ParseProtocol in this same last position.
			p += "{" + aWallHitData.ToString() + "}" + ",";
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
			if (!ParseInt(ref p, ref nSeed)) return false;
			// ParseArray and ParseProtocol take out parameters, so they always overwrite the
			// field. A false return from any step stops parsing, with the earlier fields already
			// changed.
			if (!ParseArray(ref p, out uPlayerTechDataIDs)) return false;
			if (!ParseArray<DB_HERO_DATA>(ref p, out cPlayerHeros)) return false;
			if (!ParseProtocol<DB_HITWALL_DATA>(ref p, out aWallHitData)) return false;
			return true;
		}
	}

	public class C2M_HitWallCreateBattle : ProtocolBase
	{
		public C2M_HitWallCreateBattle()
		{
			ID = ProtocolID.C2M_HitWallCreateBattle;
		}
	}

	/// <summary>
	/// Pairs a result byte with a complete HITWALL_CREATE_BATTLE record, in both binary and text
	/// form.
	/// </summary>
	public class M2C_HitWallCreateBattle : ProtocolBase
	{
		public byte		cResult;
		public HITWALL_CREATE_BATTLE pBattle = new HITWALL_CREATE_BATTLE();

		public M2C_HitWallCreateBattle()
		{
			ID = ProtocolID.M2C_HitWallCreateBattle;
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
			pBattle = Unpacker.GetProtocolBase<HITWALL_CREATE_BATTLE>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// cResult prints in hex, so a value of 10 appears as "a,".
			p += cResult.ToString("x") + ",";
			p += "{" + pBattle.ToString() + "}" + ",";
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
			if (!ParseByte(ref p, ref cResult)) return false;
			// pBattle is parsed last, matching its position in DefaultToString.
			if (!ParseProtocol<HITWALL_CREATE_BATTLE>(ref p, out pBattle)) return false;
			return true;
		}
	}

	public class C2M_HitWallVerifyBattle : ProtocolBase
	{
		public C2M_HitWallVerifyBattle()
		{
			ID = ProtocolID.C2M_HitWallVerifyBattle;
		}
	}

	/// <summary>
	/// Binary only. A bool, two int32 values and the nested record follow the result byte, and they
	/// are read back in that order.
	/// </summary>
	public class M2C_HitWallVerifyBattle : ProtocolBase
	{
		public byte		cResult;
		public bool		bWin;
		public int		myInjure;
		public int		iReward;
		public DB_HITWALL_DATA aHitWalldata = new DB_HITWALL_DATA();

		public M2C_HitWallVerifyBattle()
		{
			ID = ProtocolID.M2C_HitWallVerifyBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			// Pack_boolean and Get_boolean must stay paired at this same position on both sides.
			packer.Pack_boolean(bWin);
			packer.Pack_int32(myInjure);
			packer.Pack_int32(iReward);
			packer.PackProtocolBase(aHitWalldata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			bWin = Unpacker.Get_boolean();
			myInjure = Unpacker.Get_int32();
			iReward = Unpacker.Get_int32();
			aHitWalldata = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
		}
	}

	public class C2M_BuyHitWallAP : ProtocolBase
	{
		public C2M_BuyHitWallAP()
		{
			ID = ProtocolID.C2M_BuyHitWallAP;
		}
	}

	/// <summary>
	/// The result byte here is named bResult. It still sits first after the base, like cResult in
	/// the neighbouring classes.
	/// </summary>
	public class M2C_BuyHitWallAP : ProtocolBase
	{
		public byte		bResult;
		public DB_HITWALL_DATA cHitWallData = new DB_HITWALL_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		/// <summary>
		/// A message type nested as a record, written with PackProtocolBase just like the DB_
		/// records.
		/// </summary>
		public M2C_PointsData cPointsData = new M2C_PointsData();

		public M2C_BuyHitWallAP()
		{
			ID = ProtocolID.M2C_BuyHitWallAP;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(cHitWallData);
			packer.PackArray(aAllItems);
			packer.PackProtocolBase(cPointsData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			cHitWallData = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			cPointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
		}
	}

	public class C2M_GetHitWallAccItem : ProtocolBase
	{
		public C2M_GetHitWallAccItem()
		{
			ID = ProtocolID.C2M_GetHitWallAccItem;
		}
	}

	/// <summary>
	/// Result byte, hit-wall record, item array, then a single uint32.
	/// </summary>
	public class M2C_GetHitWallAccItem : ProtocolBase
	{
		public byte		cResult;
		public DB_HITWALL_DATA aHitWallData = new DB_HITWALL_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		itemID;

		public M2C_GetHitWallAccItem()
		{
			ID = ProtocolID.M2C_GetHitWallAccItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aHitWallData);
			packer.PackArray(aAllItems);
			packer.Pack_uint32(itemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aHitWallData = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			itemID = Unpacker.Get_uint32();
		}
	}

	public class C2M_GetHitWallRankReward : ProtocolBase
	{
		public C2M_GetHitWallRankReward()
		{
			ID = ProtocolID.C2M_GetHitWallRankReward;
		}
	}

	/// <summary>
	/// Same field types and order as M2C_GetHitWallAccItem; only the names differ.
	/// </summary>
	public class M2C_GetHitWallRankReward : ProtocolBase
	{
		public byte		bResult;
		public DB_HITWALL_DATA aHitWallData = new DB_HITWALL_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		personitemID;

		public M2C_GetHitWallRankReward()
		{
			ID = ProtocolID.M2C_GetHitWallRankReward;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(aHitWallData);
			packer.PackArray(aAllItems);
			packer.Pack_uint32(personitemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			aHitWallData = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			personitemID = Unpacker.Get_uint32();
		}
	}

	public class C2M_HitWallResetSkill : ProtocolBase
	{
		public C2M_HitWallResetSkill()
		{
			ID = ProtocolID.C2M_HitWallResetSkill;
		}
	}

	public class M2C_HitWallResetSkill : ProtocolBase
	{
		public byte		cResult;
		public DB_HITWALL_DATA aHitWalldata = new DB_HITWALL_DATA();

		public M2C_HitWallResetSkill()
		{
			ID = ProtocolID.M2C_HitWallResetSkill;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aHitWalldata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aHitWalldata = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
		}
	}

	/// <summary>
	/// The only C2M_ type in this file with a field: one byte, bType. M2C_HitWallUpgradeSkill also
	/// carries a bType, right after its result byte.
	/// </summary>
	public class C2M_HitWallUpgradeSkill : ProtocolBase
	{
		public byte		bType;

		public C2M_HitWallUpgradeSkill()
		{
			ID = ProtocolID.C2M_HitWallUpgradeSkill;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bType);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bType = Unpacker.Get_byte();
		}
	}

	public class M2C_HitWallUpgradeSkill : ProtocolBase
	{
		public byte		cResult;
		public byte		bType;
		public DB_HITWALL_DATA aHitWalldata = new DB_HITWALL_DATA();

		public M2C_HitWallUpgradeSkill()
		{
			ID = ProtocolID.M2C_HitWallUpgradeSkill;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.Pack_byte(bType);
			packer.PackProtocolBase(aHitWalldata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			bType = Unpacker.Get_byte();
			aHitWalldata = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
		}
	}

	public class C2M_HitWallBuySkillPoint : ProtocolBase
	{
		public C2M_HitWallBuySkillPoint()
		{
			ID = ProtocolID.C2M_HitWallBuySkillPoint;
		}
	}

	/// <summary>
	/// skillnum goes out as int32 between the result byte and the two nested records.
	/// </summary>
	public class M2C_HitWallBuySkillPoint : ProtocolBase
	{
		public byte		cResult;
		public int		skillnum;
		public DB_HITWALL_DATA aHitWalldata = new DB_HITWALL_DATA();
		public M2C_PointsData pointData = new M2C_PointsData();

		public M2C_HitWallBuySkillPoint()
		{
			ID = ProtocolID.M2C_HitWallBuySkillPoint;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.Pack_int32(skillnum);
			packer.PackProtocolBase(aHitWalldata);
			packer.PackProtocolBase(pointData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			skillnum = Unpacker.Get_int32();
			aHitWalldata = Unpacker.GetProtocolBase<DB_HITWALL_DATA>();
			pointData = Unpacker.GetProtocolBase<M2C_PointsData>();
		}
	}
}
