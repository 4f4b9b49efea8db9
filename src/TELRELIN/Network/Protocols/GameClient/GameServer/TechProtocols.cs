/*
 * Holds the research messages for personal and guild tech. DB_TECH_DATA pairs an account ID with a
 * tech ID, and DB_GTECH_DATA pairs a tech ID with an invested item count; both have a binary form
 * and a hex text form. Requests carry at most a tech ID. Replies return a status byte plus the
 * changed records, and M2C_GuildTechResearch carries the full tech lists, the guild record and the
 * item list. In each class the read order matches the write order, and the two must change
 * together.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Tech record for one account. The account ID comes before the tech ID in the binary form, the
	/// text form and the parser.
	/// </summary>
	public class DB_TECH_DATA : ProtocolBase
	{
		public long		lAccID;
		public uint		uTechID;

		public DB_TECH_DATA()
		{
			ID = ProtocolID.DB_TECH_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lAccID);
			packer.Pack_uint32(uTechID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lAccID = Unpacker.Get_int64();
			uTechID = Unpacker.Get_uint32();
		}

		/// <summary>
		/// Example: account ID 300 and tech ID 7 give "12c,7," after the base part.
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += lAccID.ToString("x") + ",";
			p += uTechID.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// Empty input succeeds with nothing set. A braced base part is handed to the base and
		/// skipped through the first "},". The account ID and tech ID are then parsed in the order
		/// they were written, and a failure on either returns false.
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
			if (!ParseLong(ref p, ref lAccID)) return false;
			if (!ParseUInt(ref p, ref uTechID)) return false;
			return true;
		}
	}

	public class DB_GTECH_DATA : ProtocolBase
	{
		public uint		uTechID;
		public int		nInvestItemCount;

		public DB_GTECH_DATA()
		{
			ID = ProtocolID.DB_GTECH_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uTechID);
			packer.Pack_int32(nInvestItemCount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uTechID = Unpacker.Get_uint32();
			nInvestItemCount = Unpacker.Get_int32();
		}

		/// <summary>
		/// nInvestItemCount is signed, so a negative count prints as its 32-bit pattern: -1 gives
		/// "ffffffff,".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += uTechID.ToString("x") + ",";
			p += nInvestItemCount.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// Parses the tech ID as unsigned and the count as signed, matching the types the text was
		/// written from.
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
			if (!ParseUInt(ref p, ref uTechID)) return false;
			if (!ParseInt(ref p, ref nInvestItemCount)) return false;
			return true;
		}
	}

	public class C2M_TechResearch : ProtocolBase
	{
		public uint		uTechID;

		public C2M_TechResearch()
		{
			ID = ProtocolID.C2M_TechResearch;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uTechID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uTechID = Unpacker.Get_uint32();
		}
	}

	public class M2C_TechResearch : ProtocolBase
	{
		public byte		cType;
		public DB_TECH_DATA TechData = new DB_TECH_DATA();

		public M2C_TechResearch()
		{
			ID = ProtocolID.M2C_TechResearch;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackProtocolBase(TechData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			TechData = Unpacker.GetProtocolBase<DB_TECH_DATA>();
		}
	}

	public class C2M_TechReset : ProtocolBase
	{
		public C2M_TechReset()
		{
			ID = ProtocolID.C2M_TechReset;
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

	/// <summary>
	/// Reset reply: a status byte, a list of longs, then the account resource record, in that
	/// order.
	/// </summary>
	public class M2C_TechReset : ProtocolBase
	{
		public byte		cType;
		public long[] parties = new long[0];
		public M2C_AccResData accResData = new M2C_AccResData();

		public M2C_TechReset()
		{
			ID = ProtocolID.M2C_TechReset;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackArray(parties);
			packer.PackProtocolBase(accResData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			// The int64 array reader matches PackArray writing a long[] on the other side.
			parties = Unpacker.GetArray_int64();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
		}
	}

	public class M2C_GetTechData : ProtocolBase
	{
		public DB_TECH_DATA[] allTechDBData = new DB_TECH_DATA[0];

		public M2C_GetTechData()
		{
			ID = ProtocolID.M2C_GetTechData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(allTechDBData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			allTechDBData = Unpacker.GetArray_ProtocolBase<DB_TECH_DATA>();
		}
	}

	/// <summary>
	/// Request with no payload; its reply, M2C_GetGuildTechDBData, is found by swapping the C2M_
	/// prefix.
	/// </summary>
	public class C2M_GetGuildTechDBData : ProtocolBase
	{
		public C2M_GetGuildTechDBData()
		{
			ID = ProtocolID.C2M_GetGuildTechDBData;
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

	/// <summary>
	/// The status byte is written and read before the list of guild tech records.
	/// </summary>
	public class M2C_GetGuildTechDBData : ProtocolBase
	{
		public byte		result;
		public DB_GTECH_DATA[] GTechDBData = new DB_GTECH_DATA[0];

		public M2C_GetGuildTechDBData()
		{
			ID = ProtocolID.M2C_GetGuildTechDBData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackArray(GTechDBData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			GTechDBData = Unpacker.GetArray_ProtocolBase<DB_GTECH_DATA>();
		}
	}

	public class C2M_GuildTechResearch : ProtocolBase
	{
		public uint		uTechID;

		public C2M_GuildTechResearch()
		{
			ID = ProtocolID.C2M_GuildTechResearch;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uTechID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uTechID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// The guild research reply resends the personal tech list, the guild tech list, the guild
	/// record and the item list together. Wire order is result, tech, guild tech, guild, items.
	/// </summary>
	public class M2C_GuildTechResearch : ProtocolBase
	{
		public byte		result;
		public DB_TECH_DATA[] allTechDBData = new DB_TECH_DATA[0];
		public DB_GTECH_DATA[] allGTechDBData = new DB_GTECH_DATA[0];
		public DB_GUILD_DATA myGuildInfo = new DB_GUILD_DATA();
		public DB_ITEM_DATA[] allItems = new DB_ITEM_DATA[0];

		public M2C_GuildTechResearch()
		{
			ID = ProtocolID.M2C_GuildTechResearch;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackArray(allTechDBData);
			packer.PackArray(allGTechDBData);
			packer.PackProtocolBase(myGuildInfo);
			packer.PackArray(allItems);
		}

		/// <summary>
		/// Each array and the guild record become new objects from the unpacker, replacing the
		/// defaults set at construction.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			allTechDBData = Unpacker.GetArray_ProtocolBase<DB_TECH_DATA>();
			allGTechDBData = Unpacker.GetArray_ProtocolBase<DB_GTECH_DATA>();
			myGuildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
			allItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}
}
