/*
 * Defines the friend-list messages along with the friend record they carry, which is a friend id
 * and a status word. Each concrete class sets its ProtocolID in its constructor. PackMembers
 * writes base fields and then its own in a fixed order, and UnpackMembers reads them back in that
 * order. Every friend list in the responses is an array of CLIENT_FRIEND_DATA, each wrapping one
 * DB_FRIEND_DATA. Those two records also have a comma-separated text form built by DefaultToString
 * and read by DefaultParse. Most responses open with a result byte, which a GetAndSetResult
 * property casts to and from that message's own RESULT enum.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// The friend record: lFAid as int64 and uStatus as uint32, packed in that order.
	/// </summary>
	public class DB_FRIEND_DATA : ProtocolBase
	{
		public long		lFAid;
		public uint		uStatus;

		public DB_FRIEND_DATA()
		{
			ID = ProtocolID.DB_FRIEND_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lFAid);
			packer.Pack_uint32(uStatus);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lFAid = Unpacker.Get_int64();
			uStatus = Unpacker.Get_uint32();
		}

		/// <summary>
		/// Both values are written as lowercase hex with trailing commas after the wrapped base
		/// text. For example, lFAid 4096 and uStatus 3 give "{},1000,3,".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += lFAid.ToString("x") + ",";
			p += uStatus.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// An empty string returns true and leaves both fields unchanged. A leading brace strips
		/// the base section up to the first "},". Parsing stops at the first field that fails, and
		/// the field read before a failure keeps its new value.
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
			if (!ParseLong(ref p, ref lFAid)) return false;
			if (!ParseUInt(ref p, ref uStatus)) return false;
			return true;
		}
	}

	/// <summary>
	/// The wrapper used as the element type of every friend array in this file. Its wire body is
	/// just the nested record.
	/// </summary>
	public class CLIENT_FRIEND_DATA : ProtocolBase
	{
		public DB_FRIEND_DATA dbFriendData = new DB_FRIEND_DATA();

		public CLIENT_FRIEND_DATA()
		{
			ID = ProtocolID.CLIENT_FRIEND_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(dbFriendData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			dbFriendData = Unpacker.GetProtocolBase<DB_FRIEND_DATA>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// The nested record's text goes inside its own braces. An empty base gives "{},{" plus
			// the record text plus "},".
			p += "{" + dbFriendData.ToString() + "}" + ",";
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
			// dbFriendData is assigned through out, which replaces the earlier instance.
			if (!ParseProtocol<DB_FRIEND_DATA>(ref p, out dbFriendData)) return false;
			return true;
		}
	}

	/// <summary>
	/// Has no fields of its own, so its body is only what the base packs. The ID alone marks the
	/// request.
	/// </summary>
	public class C2M_GetRandomFriend : ProtocolBase
	{
		public C2M_GetRandomFriend()
		{
			ID = ProtocolID.C2M_GetRandomFriend;
		}

		/// <summary>
		/// Declared on the request, but the value is held in M2C_GetRandomFriend.cOpenWhat.
		/// </summary>
		public enum OPEN_WHAT : byte { OPEN_FRIEND_SELECT_WND = 0 }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}
	}

	public class M2C_GetRandomFriend : ProtocolBase
	{
		public byte		cOpenWhat;
		public CLIENT_FRIEND_DATA[] RandomFriends = new CLIENT_FRIEND_DATA[0];

		public M2C_GetRandomFriend()
		{
			ID = ProtocolID.M2C_GetRandomFriend;
		}

		/// <summary>
		/// A direct cast with no range check. Byte 0 reads as OPEN_FRIEND_SELECT_WND, and any other
		/// byte comes back as an unnamed enum value rather than an error.
		/// </summary>
		public C2M_GetRandomFriend.OPEN_WHAT GetAndSetOpenWhat
		{
			get { return (C2M_GetRandomFriend.OPEN_WHAT)cOpenWhat; }
			set { cOpenWhat = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cOpenWhat);
			packer.PackArray(RandomFriends);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cOpenWhat = Unpacker.Get_byte();
			RandomFriends = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
		}
	}

	public class C2M_GetInviteBattleFriend : ProtocolBase
	{
		public C2M_GetInviteBattleFriend()
		{
			ID = ProtocolID.C2M_GetInviteBattleFriend;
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

	public class M2C_GetInviteBattleFriend : ProtocolBase
	{
		public CLIENT_FRIEND_DATA[] Friends = new CLIENT_FRIEND_DATA[0];
		/// <summary>
		/// Packed after the Friends array and read after it too, so the long's position depends on
		/// the array being read first.
		/// </summary>
		public long		stamp;

		public M2C_GetInviteBattleFriend()
		{
			ID = ProtocolID.M2C_GetInviteBattleFriend;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(Friends);
			packer.Pack_int64(stamp);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			Friends = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
			stamp = Unpacker.Get_int64();
		}
	}

	public class M2C_GetFriendDatas : ProtocolBase
	{
		public CLIENT_FRIEND_DATA[] friendDatas = new CLIENT_FRIEND_DATA[0];

		public M2C_GetFriendDatas()
		{
			ID = ProtocolID.M2C_GetFriendDatas;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(friendDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			friendDatas = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
		}
	}

	/// <summary>
	/// The single int64 this request carries.
	/// </summary>
	public class C2M_AddNewFriend : ProtocolBase
	{
		public long		lInviteID;

		public C2M_AddNewFriend()
		{
			ID = ProtocolID.C2M_AddNewFriend;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lInviteID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lInviteID = Unpacker.Get_int64();
		}
	}

	public class M2C_AddNewFriend : ProtocolBase
	{
		public byte		cResult;
		public CLIENT_FRIEND_DATA[] FriendDatas = new CLIENT_FRIEND_DATA[0];

		public M2C_AddNewFriend()
		{
			ID = ProtocolID.M2C_AddNewFriend;
		}

		/// <summary>
		/// Members are numbered from 0 with nothing skipped: OK 0, ERROR_FRIEND2_STACK_FULL 1,
		/// ERROR_YOUR_SELF 2, ERROR_EXIST_FRIEND 3, ERROR_REQUEST 4, ERROR_REQUEST_MAX 5. cResult
		/// carries these numbers on the wire, so inserting or reordering members changes what a
		/// received byte means.
		/// </summary>
		public enum RESULT : byte { OK = 0, ERROR_FRIEND2_STACK_FULL, ERROR_YOUR_SELF, ERROR_EXIST_FRIEND, ERROR_REQUEST, ERROR_REQUEST_MAX }

		/// <summary>
		/// An unchecked cast both ways, as in every GetAndSetResult here. A byte above 5 becomes an
		/// unnamed RESULT value.
		/// </summary>
		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackArray(FriendDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			FriendDatas = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
		}
	}

	/// <summary>
	/// Carries one int64 lFAid. C2M_NoAgreeFriend, C2M_CancelInviteFriend, C2M_DeleteFriend,
	/// C2M_FriendTicket and C2M_PushFriend have the same body and differ only in ID.
	/// </summary>
	public class C2M_AgreeFriend : ProtocolBase
	{
		public long		lFAid;

		public C2M_AgreeFriend()
		{
			ID = ProtocolID.C2M_AgreeFriend;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lFAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lFAid = Unpacker.Get_int64();
		}
	}

	public class M2C_AgreeFriend : ProtocolBase
	{
		public byte		cResult;
		public CLIENT_FRIEND_DATA[] FriendData = new CLIENT_FRIEND_DATA[0];

		public M2C_AgreeFriend()
		{
			ID = ProtocolID.M2C_AgreeFriend;
		}

		/// <summary>
		/// SUCCESS 0, NO_INVITOR 1, FRIEND_FULL 2, NO_EXIST_YOU 3, FRIEND_FRIENDLIST_FULL 4,
		/// FRIEND_BLACKLIST_CONTAINS 5, NO_EXIST_FRIEND 6. NO_EXIST_YOU is 3 here but 2 in
		/// M2C_NoAgreeFriend.RESULT, so a result byte must be read with the enum of the message it
		/// came in.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, NO_INVITOR, FRIEND_FULL, NO_EXIST_YOU, FRIEND_FRIENDLIST_FULL, FRIEND_BLACKLIST_CONTAINS, NO_EXIST_FRIEND }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackArray(FriendData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			FriendData = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
		}
	}

	public class C2M_NoAgreeFriend : ProtocolBase
	{
		public long		lFAid;

		public C2M_NoAgreeFriend()
		{
			ID = ProtocolID.C2M_NoAgreeFriend;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lFAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lFAid = Unpacker.Get_int64();
		}
	}

	public class M2C_NoAgreeFriend : ProtocolBase
	{
		public byte		cResult;
		public CLIENT_FRIEND_DATA[] FriendData = new CLIENT_FRIEND_DATA[0];

		public M2C_NoAgreeFriend()
		{
			ID = ProtocolID.M2C_NoAgreeFriend;
		}

		/// <summary>
		/// SUCCESS 0, NO_UNACCEPT 1, NO_EXIST_YOU 2, NO_EXIST_FRIEND 3.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, NO_UNACCEPT, NO_EXIST_YOU, NO_EXIST_FRIEND }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackArray(FriendData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			FriendData = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
		}
	}

	public class C2M_CancelInviteFriend : ProtocolBase
	{
		public long		lFAid;

		public C2M_CancelInviteFriend()
		{
			ID = ProtocolID.C2M_CancelInviteFriend;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lFAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lFAid = Unpacker.Get_int64();
		}
	}

	public class M2C_CancelInviteFriend : ProtocolBase
	{
		public byte		cResult;
		public CLIENT_FRIEND_DATA[] FriendData = new CLIENT_FRIEND_DATA[0];

		public M2C_CancelInviteFriend()
		{
			ID = ProtocolID.M2C_CancelInviteFriend;
		}

		/// <summary>
		/// SUCCESS 0, NO_INVITED 1, NO_EXIST_FRIEND 2, NO_EXIST_YOU 3, NO_INVITING 4. Here
		/// NO_EXIST_FRIEND comes before NO_EXIST_YOU, the reverse of M2C_DeleteFriend.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, NO_INVITED, NO_EXIST_FRIEND, NO_EXIST_YOU, NO_INVITING }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackArray(FriendData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			FriendData = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
		}
	}

	public class C2M_DeleteFriend : ProtocolBase
	{
		public long		lFAid;

		public C2M_DeleteFriend()
		{
			ID = ProtocolID.C2M_DeleteFriend;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lFAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lFAid = Unpacker.Get_int64();
		}
	}

	public class M2C_DeleteFriend : ProtocolBase
	{
		public byte		cResult;
		public CLIENT_FRIEND_DATA[] FriendData = new CLIENT_FRIEND_DATA[0];

		public M2C_DeleteFriend()
		{
			ID = ProtocolID.M2C_DeleteFriend;
		}

		/// <summary>
		/// SUCCESS 0, NO_FRIEND 1, NO_EXIST_YOU 2, NO_EXIST_FRIEND 3, NOT_IN_FRIENDLIST 4.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, NO_FRIEND, NO_EXIST_YOU, NO_EXIST_FRIEND, NOT_IN_FRIENDLIST }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackArray(FriendData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			FriendData = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
		}
	}

	public class C2M_FriendTicket : ProtocolBase
	{
		public long		lFAid;

		public C2M_FriendTicket()
		{
			ID = ProtocolID.C2M_FriendTicket;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lFAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lFAid = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// After the result byte and friend array, it also carries an account record and an
	/// updated-item array, packed and read in that order.
	/// </summary>
	public class M2C_FriendTicket : ProtocolBase
	{
		public byte		cResult;
		public CLIENT_FRIEND_DATA[] FriendData = new CLIENT_FRIEND_DATA[0];
		public M2C_AccResData aAccResData = new M2C_AccResData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];

		public M2C_FriendTicket()
		{
			ID = ProtocolID.M2C_FriendTicket;
		}

		/// <summary>
		/// OK 0, ERROR_GET_LIMIT 1, ERROR_SP_NOT_ENOUGH 2, ERROR_LIMIT_SP_NOT_ENOUGH 3, ERROR_SEND
		/// 4, ERROR_IS_WIZARD 5.
		/// </summary>
		public enum RESULT : byte { OK = 0, ERROR_GET_LIMIT, ERROR_SP_NOT_ENOUGH, ERROR_LIMIT_SP_NOT_ENOUGH, ERROR_SEND, ERROR_IS_WIZARD }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackArray(FriendData);
			packer.PackProtocolBase(aAccResData);
			packer.PackArray(UpdateItem);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			FriendData = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_PushFriend : ProtocolBase
	{
		public long		lFAid;

		public C2M_PushFriend()
		{
			ID = ProtocolID.C2M_PushFriend;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lFAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lFAid = Unpacker.Get_int64();
		}
	}

	public class M2C_PushFriend : ProtocolBase
	{
		public byte		cResult;
		public CLIENT_FRIEND_DATA[] FriendData = new CLIENT_FRIEND_DATA[0];
		public M2C_AccResData aAccResData = new M2C_AccResData();
		/// <summary>
		/// An int32 packed after the account record, as the last field of the body.
		/// </summary>
		public int		nAPadd;

		public M2C_PushFriend()
		{
			ID = ProtocolID.M2C_PushFriend;
		}

		/// <summary>
		/// OK 0, ERROR_EXIST 1, ERROR_NO_CASTLES 2, ERROR_NO_FRIEND 3.
		/// </summary>
		public enum RESULT : byte { OK = 0, ERROR_EXIST, ERROR_NO_CASTLES, ERROR_NO_FRIEND }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		/// <summary>
		/// Order on the wire is the result byte, friend array, account record, then nAPadd.
		/// UnpackMembers reads the same four fields in the same order.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackArray(FriendData);
			packer.PackProtocolBase(aAccResData);
			packer.Pack_int32(nAPadd);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			FriendData = Unpacker.GetArray_ProtocolBase<CLIENT_FRIEND_DATA>();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			nAPadd = Unpacker.Get_int32();
		}
	}
}
