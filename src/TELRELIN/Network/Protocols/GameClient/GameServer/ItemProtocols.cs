/*
 * Declares item messages on ProtocolBase, with DB_ITEM_DATA as the shared record: an int64 unique
 * ID, two uint32 fields and a nested DB_EQUIP_BUFF_DATA. C2M_ types identify items by int64 unique
 * IDs or by uint32 IDs. Every M2C_ type here carries a DB_ITEM_DATA array, often alongside an
 * M2C_AccResData record. PackMembers and UnpackMembers walk the same fields in the same order
 * after the base. Result bytes travel as plain bytes: M2C_UseItem and M2C_SellItem expose theirs
 * through a RESULT enum property, while three other classes declare a ResultType enum that no
 * member applies.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// The only class in this file with a text form. DefaultToString and DefaultParse walk the
	/// fields in the same order as the binary methods.
	/// </summary>
	public class DB_ITEM_DATA : ProtocolBase
	{
		public long		lUniqID;
		public uint		uXID;
		public uint		uNum;
		/// <summary>
		/// Starts as a fresh instance, so a newly constructed item already has a buff record to
		/// pack.
		/// </summary>
		public DB_EQUIP_BUFF_DATA aBuffdata = new DB_EQUIP_BUFF_DATA();

		public DB_ITEM_DATA()
		{
			ID = ProtocolID.DB_ITEM_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lUniqID);
			packer.Pack_uint32(uXID);
			packer.Pack_uint32(uNum);
			packer.PackProtocolBase(aBuffdata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lUniqID = Unpacker.Get_int64();
			uXID = Unpacker.Get_uint32();
			uNum = Unpacker.Get_uint32();
			aBuffdata = Unpacker.GetProtocolBase<DB_EQUIP_BUFF_DATA>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// With an empty base, lUniqID = 255, uXID = 16 and uNum = 3 give "{},ff,10,3,",
			// followed by the buff record's ToString() in braces and a comma. A negative lUniqID
			// prints as its 16-digit two's-complement hex.
			p += lUniqID.ToString("x") + ",";
			p += uXID.ToString("x") + ",";
			p += uNum.ToString("x") + ",";
			p += "{" + aBuffdata.ToString() + "}" + ",";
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
			// ParseLong is used for the int64 field and ParseUInt for the two uint32 fields.
			// Changing a field's type means changing the matching parser call.
			if (!ParseLong(ref p, ref lUniqID)) return false;
			if (!ParseUInt(ref p, ref uXID)) return false;
			if (!ParseUInt(ref p, ref uNum)) return false;
			// The out parameter always replaces aBuffdata. On failure, the three numeric fields
			// have already been overwritten.
			if (!ParseProtocol<DB_EQUIP_BUFF_DATA>(ref p, out aBuffdata)) return false;
			return true;
		}
	}

	/// <summary>
	/// Carries a single array of item records and nothing else.
	/// </summary>
	public class M2C_ReloadItemData : ProtocolBase
	{
		public DB_ITEM_DATA[] ItemData = new DB_ITEM_DATA[0];

		public M2C_ReloadItemData()
		{
			ID = ProtocolID.M2C_ReloadItemData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(ItemData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			ItemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_UseItem : ProtocolBase
	{
		public long		lUniqID;
		public uint		uUseNum;

		public C2M_UseItem()
		{
			ID = ProtocolID.C2M_UseItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lUniqID);
			packer.Pack_uint32(uUseNum);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lUniqID = Unpacker.Get_int64();
			uUseNum = Unpacker.Get_uint32();
		}
	}

	public class M2C_UseItem : ProtocolBase
	{
		public byte		cResult;
		public M2C_AccResData aAccResData = new M2C_AccResData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];
		public DB_HERO_DATA[] UpdateHeroDatas = new DB_HERO_DATA[0];
		public DB_SHOP_ITEM_DATA[] UpdateShopDatas = new DB_SHOP_ITEM_DATA[0];
		/// <summary>
		/// Starts as an empty string rather than null.
		/// </summary>
		public string		pComment = string.Empty;

		public M2C_UseItem()
		{
			ID = ProtocolID.M2C_UseItem;
		}

		/// <summary>
		/// Values count up from OK = 0 in declaration order, so ERROR_NOT_MATCH is 8 and
		/// ERROR_POINT is 9. Inserting a member in the middle renumbers every later one and changes
		/// what a given byte means.
		/// </summary>
		public enum RESULT : byte { OK = 0, ERROR_ITEM_NOT_USE_GIFT, ERROR_HERO_IS_MAX, ERROR_HEROUSE_BAG_FULL, ERROR_ITEM_BAG_FULL, ERROR_NEW_HAND, ERROR_NOT_EXIST_MATERIAL, ERROR_NOT_EXIST_TARGET, ERROR_NOT_MATCH, ERROR_POINT }

		/// <summary>
		/// Casts without a range check. A cResult of 20 reads back as (RESULT)20, which matches no
		/// named member, and setting the property just stores the enum's byte value.
		/// </summary>
		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Only the raw cResult byte is packed; the enum itself never goes on the wire.
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aAccResData);
			packer.PackArray(UpdateItem);
			packer.PackArray(UpdateHeroDatas);
			packer.PackArray(UpdateShopDatas);
			packer.Pack_string(pComment);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			UpdateHeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			UpdateShopDatas = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			// Read last, after all three arrays.
			pComment = Unpacker.Get_string();
		}
	}

	public class C2M_SellItem : ProtocolBase
	{
		public long		lItemUniqueID;
		public uint		uSellNum;

		public C2M_SellItem()
		{
			ID = ProtocolID.C2M_SellItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lItemUniqueID);
			packer.Pack_uint32(uSellNum);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lItemUniqueID = Unpacker.Get_int64();
			uSellNum = Unpacker.Get_uint32();
		}
	}

	public class M2C_SellItem : ProtocolBase
	{
		public byte		cResult;
		public M2C_AccResData aAccResData = new M2C_AccResData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];

		public M2C_SellItem()
		{
			ID = ProtocolID.M2C_SellItem;
		}

		/// <summary>
		/// OK = 0 and ERROR_EXIST = 1; any other byte still casts to RESULT without error.
		/// </summary>
		public enum RESULT : byte { OK = 0, ERROR_EXIST }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aAccResData);
			packer.PackArray(UpdateItem);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_InjectionItem : ProtocolBase
	{
		public long		lItemUniqueID;
		/// <summary>
		/// Packed as a signed int32, whereas uSellNum and uUseNum go out as uint32.
		/// </summary>
		public int		iInjectionNum;

		public C2M_InjectionItem()
		{
			ID = ProtocolID.C2M_InjectionItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lItemUniqueID);
			packer.Pack_int32(iInjectionNum);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lItemUniqueID = Unpacker.Get_int64();
			iInjectionNum = Unpacker.Get_int32();
		}
	}

	/// <summary>
	/// Same field types and order as M2C_SellItem, but without a RESULT property, so cResult is
	/// read as a plain byte.
	/// </summary>
	public class M2C_InjectionItem : ProtocolBase
	{
		public byte		cResult;
		public M2C_AccResData aAccResData = new M2C_AccResData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];

		public M2C_InjectionItem()
		{
			ID = ProtocolID.M2C_InjectionItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aAccResData);
			packer.PackArray(UpdateItem);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_UseAppointItemBox : ProtocolBase
	{
		/// <summary>
		/// Three uint32 values, packed and unpacked in declaration order.
		/// </summary>
		public uint		AppointItemBoxID;
		public uint		ChoiceItemID;
		public uint		ChoiceItemNum;

		public C2M_UseAppointItemBox()
		{
			ID = ProtocolID.C2M_UseAppointItemBox;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(AppointItemBoxID);
			packer.Pack_uint32(ChoiceItemID);
			packer.Pack_uint32(ChoiceItemNum);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			AppointItemBoxID = Unpacker.Get_uint32();
			ChoiceItemID = Unpacker.Get_uint32();
			ChoiceItemNum = Unpacker.Get_uint32();
		}
	}

	public class M2C_UseAppointItemBox : ProtocolBase
	{
		public byte		cType;
		public DB_ITEM_DATA[] itemData = new DB_ITEM_DATA[0];

		public M2C_UseAppointItemBox()
		{
			ID = ProtocolID.M2C_UseAppointItemBox;
		}

		/// <summary>
		/// USE_SUCCESS = 0, FAIL_ITEMBAG_FULL = 1, FAIL_NOT_ITEM = 2. Nothing in this class casts
		/// cType to it, so comparing cType against it needs an explicit cast.
		/// </summary>
		public enum ResultType : byte { USE_SUCCESS = 0, FAIL_ITEMBAG_FULL, FAIL_NOT_ITEM }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackArray(itemData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			itemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_UseAppointHeroBox : ProtocolBase
	{
		public uint		AppointHeroBoxID;
		public uint		ChoiceHeroID;

		public C2M_UseAppointHeroBox()
		{
			ID = ProtocolID.C2M_UseAppointHeroBox;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(AppointHeroBoxID);
			packer.Pack_uint32(ChoiceHeroID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			AppointHeroBoxID = Unpacker.Get_uint32();
			ChoiceHeroID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// The hero array is packed before the item array, and UnpackMembers reads them in that same
	/// order.
	/// </summary>
	public class M2C_UseAppointHeroBox : ProtocolBase
	{
		public byte		cType;
		public DB_HERO_DATA[] heroData = new DB_HERO_DATA[0];
		public DB_ITEM_DATA[] itemData = new DB_ITEM_DATA[0];

		public M2C_UseAppointHeroBox()
		{
			ID = ProtocolID.M2C_UseAppointHeroBox;
		}

		/// <summary>
		/// Same values as M2C_UseAppointItemBox.ResultType, but a separate nested type, so the two
		/// do not convert to each other without a cast.
		/// </summary>
		public enum ResultType : byte { USE_SUCCESS = 0, FAIL_ITEMBAG_FULL, FAIL_NOT_ITEM }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackArray(heroData);
			packer.PackArray(itemData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			heroData = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			itemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_GetSkillBall : ProtocolBase
	{
		/// <summary>
		/// Three uint32 values with no count field.
		/// </summary>
		public uint		uItemID;
		public uint		uGetSkillBallID;
		public uint		uGetSkillDataID;

		public C2M_GetSkillBall()
		{
			ID = ProtocolID.C2M_GetSkillBall;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uItemID);
			packer.Pack_uint32(uGetSkillBallID);
			packer.Pack_uint32(uGetSkillDataID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uItemID = Unpacker.Get_uint32();
			uGetSkillBallID = Unpacker.Get_uint32();
			uGetSkillDataID = Unpacker.Get_uint32();
		}
	}

	public class M2C_GetSkillBall : ProtocolBase
	{
		public byte		cType;
		public DB_ITEM_DATA[] itemData = new DB_ITEM_DATA[0];

		public M2C_GetSkillBall()
		{
			ID = ProtocolID.M2C_GetSkillBall;
		}

		/// <summary>
		/// A third nested enum with the same three values, again not tied to cType by any member.
		/// </summary>
		public enum ResultType : byte { USE_SUCCESS = 0, FAIL_ITEMBAG_FULL, FAIL_NOT_ITEM }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackArray(itemData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			itemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_ItemMeltingPot : ProtocolBase
	{
		/// <summary>
		/// Zero-length by default, so an untouched request holds an empty array rather than null.
		/// </summary>
		public long[] lItemUniqueIDs = new long[0];

		public C2M_ItemMeltingPot()
		{
			ID = ProtocolID.C2M_ItemMeltingPot;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(lItemUniqueIDs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Written with the generic PackArray but read with GetArray_int64, so the element type
			// must stay long for the two sides to agree.
			lItemUniqueIDs = Unpacker.GetArray_int64();
		}
	}

	public class M2C_ItemMeltingPot : ProtocolBase
	{
		/// <summary>
		/// The result byte here is named result and sits first after the base.
		/// </summary>
		public byte		result;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_ITEM_DATA[] itemDBDatas = new DB_ITEM_DATA[0];

		public M2C_ItemMeltingPot()
		{
			ID = ProtocolID.M2C_ItemMeltingPot;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(accResData);
			packer.PackArray(itemDBDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			itemDBDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_CombineItem : ProtocolBase
	{
		public uint		ItemID;
		public uint		HeroID;
		/// <summary>
		/// Num is a signed int32, while ItemID and HeroID are uint32.
		/// </summary>
		public int		Num;

		public C2M_CombineItem()
		{
			ID = ProtocolID.C2M_CombineItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(ItemID);
			packer.Pack_uint32(HeroID);
			packer.Pack_int32(Num);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			ItemID = Unpacker.Get_uint32();
			HeroID = Unpacker.Get_uint32();
			Num = Unpacker.Get_int32();
		}
	}

	/// <summary>
	/// The first byte is named cType and is followed by the M2C_AccResData record and the item
	/// array, the same layout as M2C_ItemMeltingPot.
	/// </summary>
	public class M2C_CombineItem : ProtocolBase
	{
		public byte		cType;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_ITEM_DATA[] itemData = new DB_ITEM_DATA[0];

		public M2C_CombineItem()
		{
			ID = ProtocolID.M2C_CombineItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackProtocolBase(accResData);
			packer.PackArray(itemData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			itemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}
}
