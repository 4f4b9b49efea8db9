/*
 * Declares the mail and gift-box records, DB_MAIL_DATA and DB_GIFTBOX_DATA, and the request and
 * reply messages that list, read, send, delete and claim them. Each constructor sets a ProtocolID,
 * and PackMembers and UnpackMembers move fields through BinaryPacker and BinaryUnpacker in one
 * fixed order after the base class's data. Replies embed records either singly, through
 * PackProtocolBase and GetProtocolBase, or as arrays, through PackArray and GetArray_ProtocolBase.
 * The claim replies also carry resource, item, hero and points records next to the mail or gift
 * box data.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Seven fields packed in this order: a 64-bit lMailID, three strings, an unsigned gift XID, a
	/// signed gift count and the read flag.
	/// </summary>
	public class DB_MAIL_DATA : ProtocolBase
	{
		public long lMailID;
		public string pSender = string.Empty;
		public string pTitle = string.Empty;
		public string pText = string.Empty;
		public uint uGiftXID;
		/// <summary>
		/// Signed 32-bit, while uGiftXID just above is unsigned; the Pack_ and Get_ calls keep that
		/// distinction.
		/// </summary>
		public int nGiftNum;
		public bool bRead;

		public DB_MAIL_DATA()
		{
			ID = ProtocolID.DB_MAIL_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lMailID);
			packer.Pack_string(pSender);
			packer.Pack_string(pTitle);
			packer.Pack_string(pText);
			packer.Pack_uint32(uGiftXID);
			packer.Pack_int32(nGiftNum);
			packer.Pack_boolean(bRead);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lMailID = Unpacker.Get_int64();
			pSender = Unpacker.Get_string();
			pTitle = Unpacker.Get_string();
			pText = Unpacker.Get_string();
			uGiftXID = Unpacker.Get_uint32();
			nGiftNum = Unpacker.Get_int32();
			bRead = Unpacker.Get_boolean();
		}

		/// <summary>
		/// Wraps the base text as "{base}," or returns the literal "{}," when the base returns an
		/// empty string.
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
		/// Consumes an optional leading brace section the same way as the other DefaultParse
		/// overrides, then returns true. Because p is passed by ref, any text after the skipped
		/// "}," stays in p for the caller.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			// Empty input counts as success, and the check keeps p[0] from being read on an empty
			// string.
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
	/// Three fields: lGiftID, an unsigned uItemXID and a signed count, nNum.
	/// </summary>
	public class DB_GIFTBOX_DATA : ProtocolBase
	{
		public long lGiftID;
		public uint uItemXID;
		public int nNum;

		public DB_GIFTBOX_DATA()
		{
			ID = ProtocolID.DB_GIFTBOX_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lGiftID);
			packer.Pack_uint32(uItemXID);
			packer.Pack_int32(nNum);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lGiftID = Unpacker.Get_int64();
			uItemXID = Unpacker.Get_uint32();
			nNum = Unpacker.Get_int32();
		}

		/// <summary>
		/// Same wrapping as DB_MAIL_DATA: "{base}," or "{},".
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
		/// The parse path mirrors DB_MAIL_DATA's. If no "}," remains after the base parse, p is
		/// left as the base left it.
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
			return true;
		}
	}

	/// <summary>
	/// No fields; only the ID set in its constructor tells this request apart from others.
	/// </summary>
	public class C2M_LoadMailList : ProtocolBase
	{
		public C2M_LoadMailList()
		{
			ID = ProtocolID.C2M_LoadMailList;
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
	/// The mail list arrives as an array of DB_MAIL_DATA that starts empty and is replaced by the
	/// unpacker.
	/// </summary>
	public class M2C_LoadMailList : ProtocolBase
	{
		public DB_MAIL_DATA[] aMailDatas = new DB_MAIL_DATA[0];

		public M2C_LoadMailList()
		{
			ID = ProtocolID.M2C_LoadMailList;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(aMailDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aMailDatas = Unpacker.GetArray_ProtocolBase<DB_MAIL_DATA>();
		}
	}

	/// <summary>
	/// One 64-bit lMailID.
	/// </summary>
	public class C2M_LoadMailData : ProtocolBase
	{
		public long lMailID;

		public C2M_LoadMailData()
		{
			ID = ProtocolID.C2M_LoadMailData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lMailID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lMailID = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// One DB_MAIL_DATA record, packed with PackProtocolBase and rebuilt with GetProtocolBase,
	/// replacing the default instance.
	/// </summary>
	public class M2C_LoadMailData : ProtocolBase
	{
		public DB_MAIL_DATA aDBMail = new DB_MAIL_DATA();

		public M2C_LoadMailData()
		{
			ID = ProtocolID.M2C_LoadMailData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(aDBMail);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aDBMail = Unpacker.GetProtocolBase<DB_MAIL_DATA>();
		}
	}

	/// <summary>
	/// A 64-bit lInviteID followed by title and text strings.
	/// </summary>
	public class C2M_SendMail : ProtocolBase
	{
		public long lInviteID;
		public string pTitle = string.Empty;
		public string pText = string.Empty;

		public C2M_SendMail()
		{
			ID = ProtocolID.C2M_SendMail;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lInviteID);
			packer.Pack_string(pTitle);
			packer.Pack_string(pText);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lInviteID = Unpacker.Get_int64();
			pTitle = Unpacker.Get_string();
			pText = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Reply whose only field is an M2C_AccResData snapshot.
	/// </summary>
	public class M2C_SendMail : ProtocolBase
	{
		public M2C_AccResData aAccResData = new M2C_AccResData();

		public M2C_SendMail()
		{
			ID = ProtocolID.M2C_SendMail;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(aAccResData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
		}
	}

	/// <summary>
	/// Sends several mail IDs in one message as a long array, packed with PackArray and read back
	/// with GetArray_int64.
	/// </summary>
	public class C2M_DeleteMail : ProtocolBase
	{
		public long[] lMailIDs = new long[0];

		public C2M_DeleteMail()
		{
			ID = ProtocolID.C2M_DeleteMail;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(lMailIDs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lMailIDs = Unpacker.GetArray_int64();
		}
	}

	/// <summary>
	/// One boolean, canNotDelete.
	/// </summary>
	public class M2C_DeleteMail : ProtocolBase
	{
		public bool canNotDelete;

		public M2C_DeleteMail()
		{
			ID = ProtocolID.M2C_DeleteMail;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_boolean(canNotDelete);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			canNotDelete = Unpacker.Get_boolean();
		}
	}

	/// <summary>
	/// One 64-bit lMailID.
	/// </summary>
	public class C2M_GetMailGift : ProtocolBase
	{
		public long lMailID;

		public C2M_GetMailGift()
		{
			ID = ProtocolID.C2M_GetMailGift;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lMailID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lMailID = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// Six entries in fixed order: a result byte, an M2C_AccResData record, item and hero arrays,
	/// an M2C_PointsData record and the DB_MAIL_DATA record. M2C_GetGiftBox shares the first five
	/// in the same order but ends with a gift box array instead.
	/// </summary>
	public class M2C_GetMailGift : ProtocolBase
	{
		public byte eResult;
		public M2C_AccResData aAccResData = new M2C_AccResData();
		public DB_ITEM_DATA[] aUpdateItem = new DB_ITEM_DATA[0];
		public DB_HERO_DATA[] aUpdateHeroDatas = new DB_HERO_DATA[0];
		public M2C_PointsData aPointsData = new M2C_PointsData();
		public DB_MAIL_DATA aDBMail = new DB_MAIL_DATA();

		public M2C_GetMailGift()
		{
			ID = ProtocolID.M2C_GetMailGift;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(eResult);
			packer.PackProtocolBase(aAccResData);
			packer.PackArray(aUpdateItem);
			packer.PackArray(aUpdateHeroDatas);
			packer.PackProtocolBase(aPointsData);
			// The mail record is written last, so UnpackMembers has to read it after the points
			// record.
			packer.PackProtocolBase(aDBMail);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			eResult = Unpacker.Get_byte();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			aUpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			aUpdateHeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			aPointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
			aDBMail = Unpacker.GetProtocolBase<DB_MAIL_DATA>();
		}
	}

	/// <summary>
	/// No fields beyond the base data.
	/// </summary>
	public class C2M_LoadGiftBoxList : ProtocolBase
	{
		public C2M_LoadGiftBoxList()
		{
			ID = ProtocolID.C2M_LoadGiftBoxList;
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
	/// Sends the gift box array and then iTotalCount, a signed int packed separately.
	/// </summary>
	public class M2C_LoadGiftBoxList : ProtocolBase
	{
		public DB_GIFTBOX_DATA[] cGiftBoxDatas = new DB_GIFTBOX_DATA[0];
		public int iTotalCount;

		public M2C_LoadGiftBoxList()
		{
			ID = ProtocolID.M2C_LoadGiftBoxList;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(cGiftBoxDatas);
			// iTotalCount is packed on its own; it is not taken from the array's length here.
			packer.Pack_int32(iTotalCount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cGiftBoxDatas = Unpacker.GetArray_ProtocolBase<DB_GIFTBOX_DATA>();
			iTotalCount = Unpacker.Get_int32();
		}
	}

	/// <summary>
	/// One 64-bit lGiftID.
	/// </summary>
	public class C2M_GetGiftBox : ProtocolBase
	{
		public long lGiftID;

		public C2M_GetGiftBox()
		{
			ID = ProtocolID.C2M_GetGiftBox;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lGiftID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lGiftID = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// The result byte comes first. It is named bResult here and eResult in M2C_GetMailGift, but
	/// both are one byte in the same position.
	/// </summary>
	public class M2C_GetGiftBox : ProtocolBase
	{
		public byte bResult;
		public M2C_AccResData aAccResData = new M2C_AccResData();
		public DB_ITEM_DATA[] aUpdateItem = new DB_ITEM_DATA[0];
		public DB_HERO_DATA[] aUpdateHeroDatas = new DB_HERO_DATA[0];
		public M2C_PointsData aPointsData = new M2C_PointsData();
		public DB_GIFTBOX_DATA[] cGiftBoxDatas = new DB_GIFTBOX_DATA[0];

		public M2C_GetGiftBox()
		{
			ID = ProtocolID.M2C_GetGiftBox;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(aAccResData);
			packer.PackArray(aUpdateItem);
			packer.PackArray(aUpdateHeroDatas);
			packer.PackProtocolBase(aPointsData);
			// The gift box array comes last, after the points record.
			packer.PackArray(cGiftBoxDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			aUpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			aUpdateHeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			aPointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
			cGiftBoxDatas = Unpacker.GetArray_ProtocolBase<DB_GIFTBOX_DATA>();
		}
	}
}
