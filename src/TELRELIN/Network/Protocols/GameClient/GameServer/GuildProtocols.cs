/*
 * Serializes the guild messages: three record types (guild, member, message) that also have a
 * comma-separated text form, plus client request and server reply pairs for creating, renaming,
 * listing, asking about, entering and leaving guilds, member lists and roles, leadership changes,
 * boards, the auto-join switch and chat. Each constructor stamps the ProtocolID; PackMembers
 * writes the base fields and then the class's own fields in one fixed order, and UnpackMembers
 * must read them in that same sequence. Replies embed the record types as nested objects, arrays
 * or Lists, and the List-based ones convert to an array for PackArray and build a fresh List on
 * unpack.
 */
using System;
using System.Collections.Generic;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Guild record nested in most replies below: numeric id, name, flag bits, auto-join switch and
	/// two board texts, with both binary and text forms.
	/// </summary>
	public class DB_GUILD_DATA : ProtocolBase
	{
		public long		lGid;
		/// <summary>
		/// Strings start as empty rather than null, so an unset record still packs and prints.
		/// </summary>
		public string	pName = string.Empty;
		public uint		flag;
		public bool		bAutoJoin;
		public string	pBulletinBoard = string.Empty;
		public string	pRecruitBoard = string.Empty;

		public DB_GUILD_DATA()
		{
			ID = ProtocolID.DB_GUILD_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Base fields first, then id, name, flag, auto-join and the two boards; UnpackMembers
			// and DefaultParse depend on this exact order.
			packer.Pack_int64(lGid);
			packer.Pack_string(pName);
			packer.Pack_uint32(flag);
			packer.Pack_boolean(bAutoJoin);
			packer.Pack_string(pBulletinBoard);
			packer.Pack_string(pRecruitBoard);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Reads fields in the order PackMembers writes them; reordering one method without the
			// other misaligns every later field.
			lGid = Unpacker.Get_int64();
			pName = Unpacker.Get_string();
			flag = Unpacker.Get_uint32();
			bAutoJoin = Unpacker.Get_boolean();
			pBulletinBoard = Unpacker.Get_string();
			pRecruitBoard = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			// An empty base part still yields the "{}," block, so the text always opens with
			// braces.
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// With an empty base, lGid 26 and flag 1 the text begins "{},1a," and the flag later
			// appears as "1,"; the name, switch and board parts use ValueToString's format.
			p += lGid.ToString("x") + ",";
			p += ValueToString(pName) + ",";
			p += flag.ToString("x") + ",";
			p += ValueToString(bAutoJoin) + ",";
			p += ValueToString(pBulletinBoard) + ",";
			p += ValueToString(pRecruitBoard) + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// Empty input is accepted and leaves every field as it was.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// Drops everything up to and including the first "}," after the base parser runs;
				// without a match, p is left as the base parser left it.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// Parses in the order DefaultToString wrote the fields; it stops at the first failure
			// and keeps the fields already parsed.
			if (!ParseLong(ref p, ref lGid)) return false;
			if (!ParseString(ref p, ref pName)) return false;
			if (!ParseUInt(ref p, ref flag)) return false;
			if (!ParseBool(ref p, ref bAutoJoin)) return false;
			if (!ParseString(ref p, ref pBulletinBoard)) return false;
			if (!ParseString(ref p, ref pRecruitBoard)) return false;
			return true;
		}
	}

	/// <summary>
	/// Member record: account id and guild battle count, used singly in some replies and as arrays
	/// or Lists of members in others.
	/// </summary>
	public class DB_GUILD_MEMBER_DATA : ProtocolBase
	{
		public long		lAid;
		public int		iGuildBattleCount;

		public DB_GUILD_MEMBER_DATA()
		{
			ID = ProtocolID.DB_GUILD_MEMBER_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Account id first, then battle count; the unpack and text methods follow the same
			// order.
			packer.Pack_int64(lAid);
			packer.Pack_int32(iGuildBattleCount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lAid = Unpacker.Get_int64();
			iGuildBattleCount = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Both values print as lowercase hex: lAid 255 gives "ff,", and iGuildBattleCount -1
			// gives "ffffffff,".
			p += lAid.ToString("x") + ",";
			p += iGuildBattleCount.ToString("x") + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// Empty input is accepted and leaves both fields as they were.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// lAid must parse before iGuildBattleCount to match the text layout; a failure on
			// either returns false.
			if (!ParseLong(ref p, ref lAid)) return false;
			if (!ParseInt(ref p, ref iGuildBattleCount)) return false;
			return true;
		}
	}

	/// <summary>
	/// Chat message record with no fields of its own; its binary form is just the base fields.
	/// </summary>
	public class DB_GUILD_MSG_DATA : ProtocolBase
	{
		public DB_GUILD_MSG_DATA()
		{
			ID = ProtocolID.DB_GUILD_MSG_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		public override string DefaultToString()
		{
			// With no own fields, the whole text is the base block, e.g. "{}," when the base part
			// is empty.
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// Only the leading base block is consumed; with nothing else to parse it returns true
			// once that block is skipped.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			return true;
		}
	}

	/// <summary>
	/// Create request carrying only the guild name.
	/// </summary>
	public class C2M_CreateGuild : ProtocolBase
	{
		public string		pName = string.Empty;

		public C2M_CreateGuild()
		{
			ID = ProtocolID.C2M_CreateGuild;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pName);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pName = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Create reply: one result byte and no guild record.
	/// </summary>
	public class M2C_CreateGuild : ProtocolBase
	{
		public byte		aResult;

		public M2C_CreateGuild()
		{
			ID = ProtocolID.M2C_CreateGuild;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
		}
	}

	/// <summary>
	/// Rename request carrying only the new name.
	/// </summary>
	public class C2M_RenameGuild : ProtocolBase
	{
		public string		name = string.Empty;

		public C2M_RenameGuild()
		{
			ID = ProtocolID.C2M_RenameGuild;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(name);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			name = Unpacker.Get_string();
		}
	}

	public class M2C_RenameGuild : ProtocolBase
	{
		/// <summary>
		/// The reply sends a result byte followed by a name string, in that order.
		/// </summary>
		public byte		result;
		public string	name = string.Empty;

		public M2C_RenameGuild()
		{
			ID = ProtocolID.M2C_RenameGuild;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.Pack_string(name);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			name = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// List request with no own fields; the base fields and ID alone make up the message.
	/// </summary>
	public class C2M_GetGuildList : ProtocolBase
	{
		public C2M_GetGuildList()
		{
			ID = ProtocolID.C2M_GetGuildList;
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

	public class M2C_GetGuildList : ProtocolBase
	{
		/// <summary>
		/// The caller's own guild is packed as a nested record ahead of the guild array.
		/// </summary>
		public DB_GUILD_DATA myGuildInfo = new DB_GUILD_DATA();
		public DB_GUILD_DATA[] guildList = new DB_GUILD_DATA[0];

		public M2C_GetGuildList()
		{
			ID = ProtocolID.M2C_GetGuildList;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(myGuildInfo);
			packer.PackArray(guildList);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Reads the nested record before the array, matching PackMembers; both fields are
			// replaced by new instances.
			myGuildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
			guildList = Unpacker.GetArray_ProtocolBase<DB_GUILD_DATA>();
		}
	}

	/// <summary>
	/// Asks about a guild identified by the same 64-bit id type as DB_GUILD_DATA.lGid.
	/// </summary>
	public class C2M_GuildAsk : ProtocolBase
	{
		public long		lGid;

		public C2M_GuildAsk()
		{
			ID = ProtocolID.C2M_GuildAsk;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lGid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lGid = Unpacker.Get_int64();
		}
	}

	public class M2C_GuildAsk : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// Two names follow the result byte, new first then old; swapping them in one method would
		/// swap their meanings on the other side.
		/// </summary>
		public string	pNewGuildName = string.Empty;
		public string	pOldGuildName = string.Empty;

		public M2C_GuildAsk()
		{
			ID = ProtocolID.M2C_GuildAsk;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.Pack_string(pNewGuildName);
			packer.Pack_string(pOldGuildName);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			pNewGuildName = Unpacker.Get_string();
			pOldGuildName = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Request with no own fields.
	/// </summary>
	public class C2M_EnterGuild : ProtocolBase
	{
		public C2M_EnterGuild()
		{
			ID = ProtocolID.C2M_EnterGuild;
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
	/// Result byte, then a guild record, then the caller's member record.
	/// </summary>
	public class M2C_EnterGuild : ProtocolBase
	{
		public byte		aResult;
		public DB_GUILD_DATA guildInfo = new DB_GUILD_DATA();
		public DB_GUILD_MEMBER_DATA guildMyInfo = new DB_GUILD_MEMBER_DATA();

		public M2C_EnterGuild()
		{
			ID = ProtocolID.M2C_EnterGuild;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackProtocolBase(guildInfo);
			packer.PackProtocolBase(guildMyInfo);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			guildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
			guildMyInfo = Unpacker.GetProtocolBase<DB_GUILD_MEMBER_DATA>();
		}
	}

	/// <summary>
	/// Same wire layout as M2C_EnterGuild (result byte, guild record, member record); only the ID
	/// tells the two apart.
	/// </summary>
	public class M2C_GetGuildData : ProtocolBase
	{
		public byte		aResult;
		public DB_GUILD_DATA guildInfo = new DB_GUILD_DATA();
		public DB_GUILD_MEMBER_DATA guildMyInfo = new DB_GUILD_MEMBER_DATA();

		public M2C_GetGuildData()
		{
			ID = ProtocolID.M2C_GetGuildData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackProtocolBase(guildInfo);
			packer.PackProtocolBase(guildMyInfo);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			guildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
			guildMyInfo = Unpacker.GetProtocolBase<DB_GUILD_MEMBER_DATA>();
		}
	}

	public class C2M_GetMemberList : ProtocolBase
	{
		/// <summary>
		/// A single bool is the only payload of this request.
		/// </summary>
		public bool		bRecruit;

		public C2M_GetMemberList()
		{
			ID = ProtocolID.C2M_GetMemberList;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_boolean(bRecruit);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bRecruit = Unpacker.Get_boolean();
		}
	}

	public class M2C_GetMemberList : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// Held as a List for callers, but packed as an array.
		/// </summary>
		public List<DB_GUILD_MEMBER_DATA> memberObjs = new List<DB_GUILD_MEMBER_DATA>();

		public M2C_GetMemberList()
		{
			ID = ProtocolID.M2C_GetMemberList;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			// ToArray copies the list into an array for PackArray, so later edits to memberObjs do
			// not change what was packed.
			packer.PackArray(memberObjs.ToArray());
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			// A new List is built from the unpacked array, replacing the old list object rather
			// than clearing and refilling it.
			memberObjs = new List<DB_GUILD_MEMBER_DATA>(Unpacker.GetArray_ProtocolBase<DB_GUILD_MEMBER_DATA>());
		}
	}

	public class C2M_ReplyGuildRecruit : ProtocolBase
	{
		/// <summary>
		/// Targets one member by account id and carries a yes/no answer; id goes first on the wire.
		/// </summary>
		public long		lAid;
		public bool		bAgree;

		public C2M_ReplyGuildRecruit()
		{
			ID = ProtocolID.C2M_ReplyGuildRecruit;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lAid);
			packer.Pack_boolean(bAgree);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lAid = Unpacker.Get_int64();
			bAgree = Unpacker.Get_boolean();
		}
	}

	public class M2C_ReplyGuildRecruit : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// Replies with the member list after the result byte, using the same List-to-array packing
		/// as M2C_GetMemberList.
		/// </summary>
		public List<DB_GUILD_MEMBER_DATA> memberObjs = new List<DB_GUILD_MEMBER_DATA>();

		public M2C_ReplyGuildRecruit()
		{
			ID = ProtocolID.M2C_ReplyGuildRecruit;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackArray(memberObjs.ToArray());
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			memberObjs = new List<DB_GUILD_MEMBER_DATA>(Unpacker.GetArray_ProtocolBase<DB_GUILD_MEMBER_DATA>());
		}
	}

	public class C2M_ChangeMemberType : ProtocolBase
	{
		/// <summary>
		/// Targets one member by account id and sends nothing else.
		/// </summary>
		public long		lAid;

		public C2M_ChangeMemberType()
		{
			ID = ProtocolID.C2M_ChangeMemberType;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lAid = Unpacker.Get_int64();
		}
	}

	public class M2C_ChangeMemberType : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// Same layout as M2C_ReplyGuildRecruit: result byte then member array.
		/// </summary>
		public List<DB_GUILD_MEMBER_DATA> memberObjs = new List<DB_GUILD_MEMBER_DATA>();

		public M2C_ChangeMemberType()
		{
			ID = ProtocolID.M2C_ChangeMemberType;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackArray(memberObjs.ToArray());
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			memberObjs = new List<DB_GUILD_MEMBER_DATA>(Unpacker.GetArray_ProtocolBase<DB_GUILD_MEMBER_DATA>());
		}
	}

	/// <summary>
	/// Request with no own fields.
	/// </summary>
	public class C2M_DropGuild : ProtocolBase
	{
		public C2M_DropGuild()
		{
			ID = ProtocolID.C2M_DropGuild;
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

	public class M2C_DropGuild : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// Returns the guild record after the result byte; starts as a new instance so an unset
		/// reply still packs.
		/// </summary>
		public DB_GUILD_DATA myGuildInfo = new DB_GUILD_DATA();

		public M2C_DropGuild()
		{
			ID = ProtocolID.M2C_DropGuild;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackProtocolBase(myGuildInfo);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			myGuildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
		}
	}

	/// <summary>
	/// Request with no own fields.
	/// </summary>
	public class C2M_DoUsurpTheThrone : ProtocolBase
	{
		public C2M_DoUsurpTheThrone()
		{
			ID = ProtocolID.C2M_DoUsurpTheThrone;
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

	public class M2C_DoUsurpTheThrone : ProtocolBase
	{
		public byte		result;
		/// <summary>
		/// Result byte, then the updated guild record, then the member list; M2C_ResetLeader below
		/// uses the same layout.
		/// </summary>
		public DB_GUILD_DATA newGuildInfo = new DB_GUILD_DATA();
		public List<DB_GUILD_MEMBER_DATA> cMemberObjs = new List<DB_GUILD_MEMBER_DATA>();

		public M2C_DoUsurpTheThrone()
		{
			ID = ProtocolID.M2C_DoUsurpTheThrone;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(newGuildInfo);
			// The List is copied to an array before packing; UnpackMembers rebuilds a new List
			// from the array read back.
			packer.PackArray(cMemberObjs.ToArray());
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			newGuildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
			cMemberObjs = new List<DB_GUILD_MEMBER_DATA>(Unpacker.GetArray_ProtocolBase<DB_GUILD_MEMBER_DATA>());
		}
	}

	public class C2M_ResetLeader : ProtocolBase
	{
		public C2M_ResetLeader()
		{
			ID = ProtocolID.C2M_ResetLeader;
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
	/// Same wire layout as M2C_DoUsurpTheThrone; only the ID differs.
	/// </summary>
	public class M2C_ResetLeader : ProtocolBase
	{
		public byte		result;
		public DB_GUILD_DATA newGuildInfo = new DB_GUILD_DATA();
		public List<DB_GUILD_MEMBER_DATA> cMemberObjs = new List<DB_GUILD_MEMBER_DATA>();

		public M2C_ResetLeader()
		{
			ID = ProtocolID.M2C_ResetLeader;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(newGuildInfo);
			packer.PackArray(cMemberObjs.ToArray());
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			newGuildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
			cMemberObjs = new List<DB_GUILD_MEMBER_DATA>(Unpacker.GetArray_ProtocolBase<DB_GUILD_MEMBER_DATA>());
		}
	}

	public class C2M_SetReserveLeader : ProtocolBase
	{
		/// <summary>
		/// Names the member by account id; nothing else is sent.
		/// </summary>
		public long		lAid;

		public C2M_SetReserveLeader()
		{
			ID = ProtocolID.C2M_SetReserveLeader;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lAid = Unpacker.Get_int64();
		}
	}

	public class M2C_SetReserveLeader : ProtocolBase
	{
		public byte		result;
		/// <summary>
		/// Result byte then member array; M2C_RecallReserveLeader below has the same layout.
		/// </summary>
		public List<DB_GUILD_MEMBER_DATA> cMemberObjs = new List<DB_GUILD_MEMBER_DATA>();

		public M2C_SetReserveLeader()
		{
			ID = ProtocolID.M2C_SetReserveLeader;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackArray(cMemberObjs.ToArray());
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			cMemberObjs = new List<DB_GUILD_MEMBER_DATA>(Unpacker.GetArray_ProtocolBase<DB_GUILD_MEMBER_DATA>());
		}
	}

	/// <summary>
	/// Request with no own fields.
	/// </summary>
	public class C2M_RecallReserveLeader : ProtocolBase
	{
		public C2M_RecallReserveLeader()
		{
			ID = ProtocolID.C2M_RecallReserveLeader;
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

	public class M2C_RecallReserveLeader : ProtocolBase
	{
		public byte		result;
		public List<DB_GUILD_MEMBER_DATA> cMemberObjs = new List<DB_GUILD_MEMBER_DATA>();

		public M2C_RecallReserveLeader()
		{
			ID = ProtocolID.M2C_RecallReserveLeader;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackArray(cMemberObjs.ToArray());
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			cMemberObjs = new List<DB_GUILD_MEMBER_DATA>(Unpacker.GetArray_ProtocolBase<DB_GUILD_MEMBER_DATA>());
		}
	}

	public class C2M_SetRecruitBoard : ProtocolBase
	{
		/// <summary>
		/// Carries only the board text; C2M_SetBulletinBoard below has the same layout under a
		/// different ID.
		/// </summary>
		public string		pBoard = string.Empty;

		public C2M_SetRecruitBoard()
		{
			ID = ProtocolID.C2M_SetRecruitBoard;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pBoard);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pBoard = Unpacker.Get_string();
		}
	}

	public class M2C_SetRecruitBoard : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// The updated guild record comes back after the result byte, so the caller can take the
		/// new board text from pRecruitBoard.
		/// </summary>
		public DB_GUILD_DATA myGuildInfo = new DB_GUILD_DATA();

		public M2C_SetRecruitBoard()
		{
			ID = ProtocolID.M2C_SetRecruitBoard;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackProtocolBase(myGuildInfo);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			myGuildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
		}
	}

	public class C2M_SetBulletinBoard : ProtocolBase
	{
		/// <summary>
		/// Same single-string layout as C2M_SetRecruitBoard; only the ID distinguishes them.
		/// </summary>
		public string		pBoard = string.Empty;

		public C2M_SetBulletinBoard()
		{
			ID = ProtocolID.C2M_SetBulletinBoard;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pBoard);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pBoard = Unpacker.Get_string();
		}
	}

	public class M2C_SetBulletinBoard : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// Result byte and guild record, the same layout as M2C_SetRecruitBoard.
		/// </summary>
		public DB_GUILD_DATA myGuildInfo = new DB_GUILD_DATA();

		public M2C_SetBulletinBoard()
		{
			ID = ProtocolID.M2C_SetBulletinBoard;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackProtocolBase(myGuildInfo);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			myGuildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
		}
	}

	public class C2M_SetAutoJoinSwitch : ProtocolBase
	{
		/// <summary>
		/// A single bool is the only payload.
		/// </summary>
		public bool		bAutoJoin;

		public C2M_SetAutoJoinSwitch()
		{
			ID = ProtocolID.C2M_SetAutoJoinSwitch;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_boolean(bAutoJoin);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bAutoJoin = Unpacker.Get_boolean();
		}
	}

	public class M2C_SetAutoJoinSwitch : ProtocolBase
	{
		public byte		result;
		/// <summary>
		/// Returns the updated guild record, whose bAutoJoin field carries the switch state.
		/// </summary>
		public DB_GUILD_DATA newGuildInfo = new DB_GUILD_DATA();

		public M2C_SetAutoJoinSwitch()
		{
			ID = ProtocolID.M2C_SetAutoJoinSwitch;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(newGuildInfo);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			newGuildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
		}
	}

	public class C2M_SendGuildMsg : ProtocolBase
	{
		/// <summary>
		/// Carries only the message text.
		/// </summary>
		public string		pMsg = string.Empty;

		public C2M_SendGuildMsg()
		{
			ID = ProtocolID.C2M_SendGuildMsg;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pMsg);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pMsg = Unpacker.Get_string();
		}
	}

	public class M2C_SendGuildMsg : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// The nested message record has no own fields, so beyond the result byte the reply adds
		/// only that record's base fields.
		/// </summary>
		public DB_GUILD_MSG_DATA guildMsg = new DB_GUILD_MSG_DATA();

		public M2C_SendGuildMsg()
		{
			ID = ProtocolID.M2C_SendGuildMsg;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackProtocolBase(guildMsg);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			guildMsg = Unpacker.GetProtocolBase<DB_GUILD_MSG_DATA>();
		}
	}

	public class C2M_GetOldGuildMsg : ProtocolBase
	{
		/// <summary>
		/// Count sent as int32; no range check is made here, so zero or negative values pass
		/// through as given.
		/// </summary>
		public int		nMsgCount;

		public C2M_GetOldGuildMsg()
		{
			ID = ProtocolID.C2M_GetOldGuildMsg;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nMsgCount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nMsgCount = Unpacker.Get_int32();
		}
	}

	public class M2C_GetOldGuildMsg : ProtocolBase
	{
		public byte		aResult;
		/// <summary>
		/// Starts empty so an unset reply packs a zero-length array.
		/// </summary>
		public DB_GUILD_MSG_DATA[] guildMsg = new DB_GUILD_MSG_DATA[0];
		public bool		bMoreMsg;

		public M2C_GetOldGuildMsg()
		{
			ID = ProtocolID.M2C_GetOldGuildMsg;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackArray(guildMsg);
			// The bool follows the array on the wire, so UnpackMembers must read the array before
			// bMoreMsg.
			packer.Pack_boolean(bMoreMsg);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			guildMsg = Unpacker.GetArray_ProtocolBase<DB_GUILD_MSG_DATA>();
			bMoreMsg = Unpacker.Get_boolean();
		}
	}
}
