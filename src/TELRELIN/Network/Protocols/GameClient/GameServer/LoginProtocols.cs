/*
 * Declares the message records for the login exchange, account lookup and world entry. Each is a
 * ProtocolBase subclass whose constructor stamps its ProtocolID, and whose PackMembers and
 * UnpackMembers move its fields through BinaryPacker and BinaryUnpacker. Every pack and unpack
 * call hands off to the base class first, so the base data always comes before the subclass's
 * fields. UnpackMembers mirrors the field order of PackMembers exactly, and neither method labels
 * a value, so adding, dropping or reordering a field has to change both methods together.
 * DB_MERGE_PLAYER_DATA is the only class here that also overrides DefaultToString and
 * DefaultParse, and it is the element type of A2C_MergePlayerSelect's array.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Nine request fields laid out field for field like C2A_CheckPoint. The two are separate
	/// classes, so editing one layout leaves the other as it was.
	/// </summary>
	public class C2A_Login : ProtocolBase
	{
		public uint uVersion;
		public string pAccount = string.Empty;
		public string pTime = string.Empty;
		public string pTicket = string.Empty;
		public byte cSubSet;
		/// <summary>
		/// Signed 64-bit and packed with Pack_int64. A2C_EntryWorld, C2A_ChooseMergePlayer and
		/// C2M_MapLogin each carry a login_id of the same width.
		/// </summary>
		public long login_id;
		public string pVerify = string.Empty;
		public bool bReconnect;
		public string pMobileAccount = string.Empty;

		public C2A_Login()
		{
			// The base constructor runs before this body, so this assignment decides the ID the
			// message ends up with.
			ID = ProtocolID.C2A_Login;
		}

		/// <summary>
		/// The values follow C# implicit numbering from the explicit zero: VERSION is 0, MAINTAN 1
		/// and BLOCK 2. Inserting a member shifts every member after it.
		/// </summary>
		public enum TYPE : uint
		{
			VERSION = 0,
			MAINTAN,
			BLOCK
		}

		/// <summary>
		/// Writes the base data, then the nine fields from uVersion through pMobileAccount. The mix
		/// of widths (uint32, strings, one byte, int64, boolean) is what UnpackMembers has to match
		/// call for call.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uVersion);
			packer.Pack_string(pAccount);
			packer.Pack_string(pTime);
			packer.Pack_string(pTicket);
			packer.Pack_byte(cSubSet);
			packer.Pack_int64(login_id);
			packer.Pack_string(pVerify);
			packer.Pack_boolean(bReconnect);
			packer.Pack_string(pMobileAccount);
		}

		/// <summary>
		/// Pairs each Pack_ call above with the Get_ call of the same type at the same position,
		/// taking values in sequence.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uVersion = Unpacker.Get_uint32();
			pAccount = Unpacker.Get_string();
			pTime = Unpacker.Get_string();
			pTicket = Unpacker.Get_string();
			cSubSet = Unpacker.Get_byte();
			login_id = Unpacker.Get_int64();
			pVerify = Unpacker.Get_string();
			bReconnect = Unpacker.Get_boolean();
			pMobileAccount = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Reply holding one unsigned 32-bit uAct after the base data. The code here attaches no
	/// meaning to its values.
	/// </summary>
	public class A2C_Login : ProtocolBase
	{
		public uint uAct;

		public A2C_Login()
		{
			ID = ProtocolID.A2C_Login;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uAct);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uAct = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Same nine fields, types and order as C2A_Login. The ID set in the constructor is what
	/// distinguishes the two in this code.
	/// </summary>
	public class C2A_CheckPoint : ProtocolBase
	{
		public uint uVersion;
		public string pAccount = string.Empty;
		public string pTime = string.Empty;
		public string pTicket = string.Empty;
		public byte cSubSet;
		public long login_id;
		public string pVerify = string.Empty;
		public bool bReconnect;
		public string pMobileAccount = string.Empty;

		public C2A_CheckPoint()
		{
			ID = ProtocolID.C2A_CheckPoint;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uVersion);
			packer.Pack_string(pAccount);
			packer.Pack_string(pTime);
			packer.Pack_string(pTicket);
			packer.Pack_byte(cSubSet);
			packer.Pack_int64(login_id);
			packer.Pack_string(pVerify);
			packer.Pack_boolean(bReconnect);
			packer.Pack_string(pMobileAccount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uVersion = Unpacker.Get_uint32();
			pAccount = Unpacker.Get_string();
			pTime = Unpacker.Get_string();
			pTicket = Unpacker.Get_string();
			cSubSet = Unpacker.Get_byte();
			login_id = Unpacker.Get_int64();
			pVerify = Unpacker.Get_string();
			bReconnect = Unpacker.Get_boolean();
			pMobileAccount = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// The name is packed before the unsigned point value, and UnpackMembers reads them in that
	/// order.
	/// </summary>
	public class A2C_CheckPoint : ProtocolBase
	{
		public string pPlayerName = string.Empty;
		public uint uPoint;

		public A2C_CheckPoint()
		{
			ID = ProtocolID.A2C_CheckPoint;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pPlayerName);
			packer.Pack_uint32(uPoint);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pPlayerName = Unpacker.Get_string();
			uPoint = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Carries a single string, msg, after the base data.
	/// </summary>
	public class A2C_BSGameLogin : ProtocolBase
	{
		public string msg = string.Empty;

		public A2C_BSGameLogin()
		{
			ID = ProtocolID.A2C_BSGameLogin;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(msg);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			msg = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Six fields: a signed 32-bit id, the account, the 64-bit login_id, an address kept as text, a
	/// port and pVerify.
	/// </summary>
	public class A2C_EntryWorld : ProtocolBase
	{
		public int id;
		public string pAccount = string.Empty;
		public long login_id;
		public string pIP = string.Empty;
		/// <summary>
		/// A ushort, so the port is limited to 0 through 65535. It goes over the wire with
		/// Pack_uint16.
		/// </summary>
		public ushort wPort;
		public string pVerify = string.Empty;

		public A2C_EntryWorld()
		{
			ID = ProtocolID.A2C_EntryWorld;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(id);
			packer.Pack_string(pAccount);
			packer.Pack_int64(login_id);
			packer.Pack_string(pIP);
			packer.Pack_uint16(wPort);
			packer.Pack_string(pVerify);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			id = Unpacker.Get_int32();
			pAccount = Unpacker.Get_string();
			login_id = Unpacker.Get_int64();
			pIP = Unpacker.Get_string();
			wPort = Unpacker.Get_uint16();
			pVerify = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Pairs a 64-bit login_id with a name. Besides binary packing, it has a comma-separated text
	/// form built by DefaultToString and read by DefaultParse.
	/// </summary>
	public class DB_MERGE_PLAYER_DATA : ProtocolBase
	{
		public long		login_id;
		public string	pName = string.Empty;

		public DB_MERGE_PLAYER_DATA()
		{
			ID = ProtocolID.DB_MERGE_PLAYER_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_string(pName);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			pName = Unpacker.Get_string();
		}

		/// <summary>
		/// Wraps the base text as "{base}," or uses "{}," when it is empty, then adds each field
		/// with a trailing comma. login_id goes out as lowercase hex with no prefix: 255 becomes
		/// "ff,", and -1 becomes sixteen f digits because ToString("x") on a long prints the
		/// two's-complement bits. With an empty base and login_id 26, the text starts "{},1a,".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += login_id.ToString("x") + ",";
			// pName goes through ValueToString rather than being written raw, and DefaultParse
			// reads it back with ParseString.
			p += ValueToString(pName) + ",";
			return p;
		}

		/// <summary>
		/// Reads the text that DefaultToString produces, consuming it from the front of p. Since p
		/// is passed by ref, whatever follows this record stays in p for the caller.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			// Empty input counts as success and leaves both fields as they were. The check also
			// keeps p[0] below from indexing an empty string.
			if (p == string.Empty) return true;
			// The base section is parsed only when the text opens with a brace. Without one,
			// parsing starts directly at login_id.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// Skips past the first "}," left after the base parse; if there is none, p stays
				// where the base parse left it. For "{},1a,...", the brace is dropped, and if the
				// base consumes nothing, skipping "}," leaves "1a,..." for ParseLong.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// Fields are read in the order they were written. The first parser to fail returns
			// false at once, and a field parsed before the failure keeps whatever its parser
			// stored.
			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseString(ref p, ref pName)) return false;
			return true;
		}
	}

	/// <summary>
	/// Holds a list of DB_MERGE_PLAYER_DATA records. The array starts empty rather than null.
	/// </summary>
	public class A2C_MergePlayerSelect : ProtocolBase
	{
		public DB_MERGE_PLAYER_DATA[] cMergePlayers = new DB_MERGE_PLAYER_DATA[0];

		public A2C_MergePlayerSelect()
		{
			ID = ProtocolID.A2C_MergePlayerSelect;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(cMergePlayers);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Replaces the array with a new one built by the unpacker instead of filling the
			// existing instance.
			cMergePlayers = Unpacker.GetArray_ProtocolBase<DB_MERGE_PLAYER_DATA>();
		}
	}

	/// <summary>
	/// Sends a login_id followed by pAccount and pVerify, the last two packed as strings after the
	/// 64-bit id.
	/// </summary>
	public class C2A_ChooseMergePlayer : ProtocolBase
	{
		public long login_id;
		public string pAccount = string.Empty;
		public string pVerify = string.Empty;

		public C2A_ChooseMergePlayer()
		{
			ID = ProtocolID.C2A_ChooseMergePlayer;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_string(pAccount);
			packer.Pack_string(pVerify);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			pAccount = Unpacker.Get_string();
			pVerify = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Two strings, pAccount then pPassword.
	/// </summary>
	public class C2A_EnterSecretAccount : ProtocolBase
	{
		public string pAccount = string.Empty;
		public string pPassword = string.Empty;

		public C2A_EnterSecretAccount()
		{
			ID = ProtocolID.C2A_EnterSecretAccount;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pAccount);
			packer.Pack_string(pPassword);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pAccount = Unpacker.Get_string();
			pPassword = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Reply with one string, pRealAccount.
	/// </summary>
	public class A2C_EnterSecretAccount : ProtocolBase
	{
		public string pRealAccount = string.Empty;

		public A2C_EnterSecretAccount()
		{
			ID = ProtocolID.A2C_EnterSecretAccount;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pRealAccount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pRealAccount = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Same two-string layout as C2A_EnterSecretAccount, under a different ProtocolID.
	/// </summary>
	public class C2A_RegisterAccount : ProtocolBase
	{
		public string pAccount = string.Empty;
		public string pPassword = string.Empty;

		public C2A_RegisterAccount()
		{
			ID = ProtocolID.C2A_RegisterAccount;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pAccount);
			packer.Pack_string(pPassword);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pAccount = Unpacker.Get_string();
			pPassword = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Reply holding a single byte, so result ranges from 0 to 255.
	/// </summary>
	public class A2C_RegisterAccount : ProtocolBase
	{
		public byte result;

		public A2C_RegisterAccount()
		{
			ID = ProtocolID.A2C_RegisterAccount;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
		}
	}

	/// <summary>
	/// Sends one string, pPassword.
	/// </summary>
	public class C2A_InputContinueCode : ProtocolBase
	{
		public string pPassword = string.Empty;

		public C2A_InputContinueCode()
		{
			ID = ProtocolID.C2A_InputContinueCode;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pPassword);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pPassword = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Reply with a result byte, two strings and the 64-bit lContinueID. Account and lContinueID
	/// have the same types as the pair C2A_CheckContinueCode sends.
	/// </summary>
	public class A2C_InputContinueCode : ProtocolBase
	{
		public byte cResult;
		public string Account = string.Empty;
		public string pPassword = string.Empty;
		public long lContinueID;

		public A2C_InputContinueCode()
		{
			ID = ProtocolID.A2C_InputContinueCode;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.Pack_string(Account);
			packer.Pack_string(pPassword);
			packer.Pack_int64(lContinueID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			Account = Unpacker.Get_string();
			pPassword = Unpacker.Get_string();
			lContinueID = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// Sends Account, then lContinueID.
	/// </summary>
	public class C2A_CheckContinueCode : ProtocolBase
	{
		public string Account = string.Empty;
		public long lContinueID;

		public C2A_CheckContinueCode()
		{
			ID = ProtocolID.C2A_CheckContinueCode;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(Account);
			packer.Pack_int64(lContinueID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			Account = Unpacker.Get_string();
			lContinueID = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// Has no fields of its own, so packing and unpacking only pass through to the base.
	/// </summary>
	public class A2M_SNSwitch : ProtocolBase
	{
		public A2M_SNSwitch()
		{
			ID = ProtocolID.A2M_SNSwitch;
		}

		/// <summary>
		/// Members after the explicit zero count up by one, from SSF_POINT_AVAILABLE at 0 to
		/// SYSTEM_INSTANTCOMMUNITUPDATE at 9.
		/// </summary>
		public enum SYSTEM_SWITCH_FLAG
		{
			SSF_POINT_AVAILABLE = 0,
			SSF_CHARM_AVAILABLE,
			SSF_PVP_AVAILABLE,
			SSF_PVE_AVAILABLE,
			SSF_CASINO_AVAILABLE,
			SSF_PVP_COIN,
			SSF_BATTLEMERC_ABLILITY,
			FLAG_OPEN_DRAW_WND,
			SYSTEM_OPENITEMALL,
			SYSTEM_INSTANTCOMMUNITUPDATE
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
	/// Sends the 64-bit login_id, pVerify and notify_token, in that order.
	/// </summary>
	public class C2M_MapLogin : ProtocolBase
	{
		public long login_id;
		public string pVerify = string.Empty;
		public string notify_token = string.Empty;

		public C2M_MapLogin()
		{
			ID = ProtocolID.C2M_MapLogin;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_string(pVerify);
			packer.Pack_string(notify_token);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			pVerify = Unpacker.Get_string();
			notify_token = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Fifteen entries: five booleans, an int, a byte, a long, two nested records packed with
	/// PackProtocolBase, and five arrays packed with PackArray. Nested records and arrays start as
	/// new empty instances and are replaced, not filled, on unpack.
	/// </summary>
	public class M2C_MapLogin : ProtocolBase
	{
		public bool is_succeeded;
		public DB_ANNOUNCE_DATA[] pAnnounce = new DB_ANNOUNCE_DATA[0];
		public PlayerDBData SelfData = new PlayerDBData();
		public bool is_daily_first;
		public bool is_weekly_first;
		public bool cGetSpDaily;
		public bool cGetNewHandDaily;
		/// <summary>
		/// Signed 32-bit, packed with Pack_int32.
		/// </summary>
		public int UnloginDay;
		public DB_DAILYGIFT_DATA aDailyGiftData = new DB_DAILYGIFT_DATA();
		public DB_DAILYGIFT_SCHEDULE[] SpecialDailyGiftSchedules = new DB_DAILYGIFT_SCHEDULE[0];
		public DB_DAILYGIFT_SCHEDULE[] NewHandDailyGiftSchedules = new DB_DAILYGIFT_SCHEDULE[0];
		public byte cSubSet;
		public DB_ACCCHARGE_GIFT[] accChargeGifts = new DB_ACCCHARGE_GIFT[0];
		public DB_SHOPPINGCHARGE_GIFT[] accShoppingChargeGifts = new DB_SHOPPINGCHARGE_GIFT[0];
		public long lSystemSwitch;

		public M2C_MapLogin()
		{
			ID = ProtocolID.M2C_MapLogin;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_boolean(is_succeeded);
			packer.PackArray(pAnnounce);
			packer.PackProtocolBase(SelfData);
			packer.Pack_boolean(is_daily_first);
			packer.Pack_boolean(is_weekly_first);
			packer.Pack_boolean(cGetSpDaily);
			packer.Pack_boolean(cGetNewHandDaily);
			packer.Pack_int32(UnloginDay);
			packer.PackProtocolBase(aDailyGiftData);
			packer.PackArray(SpecialDailyGiftSchedules);
			packer.PackArray(NewHandDailyGiftSchedules);
			packer.Pack_byte(cSubSet);
			packer.PackArray(accChargeGifts);
			packer.PackArray(accShoppingChargeGifts);
			packer.Pack_int64(lSystemSwitch);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			is_succeeded = Unpacker.Get_boolean();
			pAnnounce = Unpacker.GetArray_ProtocolBase<DB_ANNOUNCE_DATA>();
			SelfData = Unpacker.GetProtocolBase<PlayerDBData>();
			is_daily_first = Unpacker.Get_boolean();
			is_weekly_first = Unpacker.Get_boolean();
			cGetSpDaily = Unpacker.Get_boolean();
			cGetNewHandDaily = Unpacker.Get_boolean();
			UnloginDay = Unpacker.Get_int32();
			aDailyGiftData = Unpacker.GetProtocolBase<DB_DAILYGIFT_DATA>();
			// Both schedule arrays share the element type DB_DAILYGIFT_SCHEDULE, so only their
			// position tells them apart. Swapping these two reads would still compile but would
			// put each list in the other field.
			SpecialDailyGiftSchedules = Unpacker.GetArray_ProtocolBase<DB_DAILYGIFT_SCHEDULE>();
			NewHandDailyGiftSchedules = Unpacker.GetArray_ProtocolBase<DB_DAILYGIFT_SCHEDULE>();
			cSubSet = Unpacker.Get_byte();
			accChargeGifts = Unpacker.GetArray_ProtocolBase<DB_ACCCHARGE_GIFT>();
			accShoppingChargeGifts = Unpacker.GetArray_ProtocolBase<DB_SHOPPINGCHARGE_GIFT>();
			// The 64-bit lSystemSwitch is the last value read, so anything appended to PackMembers
			// must be read after it.
			lSystemSwitch = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// Carries an address string and a ushort port, packed as string then uint16.
	/// </summary>
	public class M2C_BServer_Login : ProtocolBase
	{
		public string pbattleIP = string.Empty;
		public ushort wbattlePort;

		public M2C_BServer_Login()
		{
			ID = ProtocolID.M2C_BServer_Login;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pbattleIP);
			packer.Pack_uint16(wbattlePort);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pbattleIP = Unpacker.Get_string();
			wbattlePort = Unpacker.Get_uint16();
		}
	}
}
