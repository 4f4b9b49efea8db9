/*
 * Defines the messages for smithing equipment and for drawing, changing, injecting and extracting
 * equipment buffs, plus the buff record they share. Each concrete class sets its ProtocolID in its
 * constructor. PackMembers writes the base fields first and then its own fields in a fixed order,
 * and UnpackMembers reads them back in that same order. The C2M_ classes carry ids and type bytes.
 * The M2C_ classes open with a result byte followed by nested records packed as sub-protocols.
 * DB_EQUIP_BUFF_DATA and EQUIP_BUFF_SPEC_DATA also have a comma-separated text form built by
 * DefaultToString and read by DefaultParse.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// One buff record made of three bytes, two floats and an int. It is nested inside
	/// EQUIP_BUFF_SPEC_DATA and M2C_DrawEquipBuff.
	/// </summary>
	public class DB_EQUIP_BUFF_DATA : ProtocolBase
	{
		public byte		cBufftype;
		public byte		cItemType;
		public byte		cGroup;
		public float		fProb;
		public float		fScale;
		public int		nDuring;

		public DB_EQUIP_BUFF_DATA()
		{
			ID = ProtocolID.DB_EQUIP_BUFF_DATA;
		}

		/// <summary>
		/// The order of these calls is the wire layout, and UnpackMembers mirrors it step for step.
		/// A field added or moved here must be changed the same way in UnpackMembers,
		/// DefaultToString and DefaultParse.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cBufftype);
			packer.Pack_byte(cItemType);
			packer.Pack_byte(cGroup);
			packer.Pack_float(fProb);
			packer.Pack_float(fScale);
			packer.Pack_int32(nDuring);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cBufftype = Unpacker.Get_byte();
			cItemType = Unpacker.Get_byte();
			cGroup = Unpacker.Get_byte();
			fProb = Unpacker.Get_float();
			fScale = Unpacker.Get_float();
			nDuring = Unpacker.Get_int32();
		}

		/// <summary>
		/// The base text is wrapped as "{...}," or becomes "{}," when empty. Then each field
		/// follows with a trailing comma: integers as lowercase hex, floats through ValueToString.
		/// For example, cBufftype 10, cItemType 2, cGroup 1 and nDuring 255 give "{},a,2,1," then
		/// the two float texts, then "ff,".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += cBufftype.ToString("x") + ",";
			p += cItemType.ToString("x") + ",";
			p += cGroup.ToString("x") + ",";
			p += ValueToString(fProb) + ",";
			p += ValueToString(fScale) + ",";
			p += nDuring.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// An empty string returns true and leaves every field as it was. p is passed by ref, so
		/// the caller gets back whatever text is left, which lets an outer parser carry on after a
		/// nested record.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			// A leading brace marks the base section. The brace is stripped, the base parses its
			// part, and p then skips past the first "}," it finds. If none is found, p stays where
			// the base parse left it.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// Fields are read in the order DefaultToString wrote them, and parsing stops at the
			// first failure. Fields parsed before that point keep their new values, and the rest
			// keep their old ones.
			if (!ParseByte(ref p, ref cBufftype)) return false;
			if (!ParseByte(ref p, ref cItemType)) return false;
			if (!ParseByte(ref p, ref cGroup)) return false;
			if (!ParseFloat(ref p, ref fProb)) return false;
			if (!ParseFloat(ref p, ref fScale)) return false;
			if (!ParseInt(ref p, ref nDuring)) return false;
			return true;
		}
	}

	public class EQUIP_BUFF_SPEC_DATA : ProtocolBase
	{
		public uint		uSkillBallID;
		public uint		uSkillDataID;
		/// <summary>
		/// Starts as an empty record so that a new instance has something to pack. UnpackMembers
		/// and DefaultParse both assign a new instance here instead of filling this one.
		/// </summary>
		public DB_EQUIP_BUFF_DATA aBuffdata = new DB_EQUIP_BUFF_DATA();

		public EQUIP_BUFF_SPEC_DATA()
		{
			ID = ProtocolID.EQUIP_BUFF_SPEC_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uSkillBallID);
			packer.Pack_uint32(uSkillDataID);
			packer.PackProtocolBase(aBuffdata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uSkillBallID = Unpacker.Get_uint32();
			uSkillDataID = Unpacker.Get_uint32();
			aBuffdata = Unpacker.GetProtocolBase<DB_EQUIP_BUFF_DATA>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += uSkillBallID.ToString("x") + ",";
			p += uSkillDataID.ToString("x") + ",";
			// The nested record's text goes inside its own braces. For example, uSkillBallID 1000
			// and uSkillDataID 7 give "{},3e8,7,{" plus the record text plus "},".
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
			if (!ParseUInt(ref p, ref uSkillBallID)) return false;
			if (!ParseUInt(ref p, ref uSkillDataID)) return false;
			// aBuffdata is assigned through out, which replaces the earlier instance.
			if (!ParseProtocol<DB_EQUIP_BUFF_DATA>(ref p, out aBuffdata)) return false;
			return true;
		}
	}

	public class C2M_SmithEquip2 : ProtocolBase
	{
		public long		lHeroUID;
		public byte		cEquipType;
		/// <summary>
		/// Both arrays start empty, so a new instance packs two empty arrays. They are packed one
		/// after the other, and this class does not check that their lengths agree.
		/// </summary>
		public long[] lUpgradeItemUIDs = new long[0];
		public int[] nUpgradeItemCounts = new int[0];

		public C2M_SmithEquip2()
		{
			ID = ProtocolID.C2M_SmithEquip2;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lHeroUID);
			packer.Pack_byte(cEquipType);
			packer.PackArray(lUpgradeItemUIDs);
			packer.PackArray(nUpgradeItemCounts);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lHeroUID = Unpacker.Get_int64();
			cEquipType = Unpacker.Get_byte();
			lUpgradeItemUIDs = Unpacker.GetArray_int64();
			nUpgradeItemCounts = Unpacker.GetArray_int32();
		}
	}

	public class M2C_SmithEquip2 : ProtocolBase
	{
		public byte		result;
		/// <summary>
		/// Nested records start as fresh instances so that a default message still packs.
		/// UnpackMembers replaces each one with the instance it reads.
		/// </summary>
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];
		public DB_HERO_DATA heroDBData = new DB_HERO_DATA();
		public uint		uTotal;
		public uint		uBonus;

		public M2C_SmithEquip2()
		{
			ID = ProtocolID.M2C_SmithEquip2;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(accResData);
			// The item array sits between the two nested records, and UnpackMembers reads it at
			// the same position.
			packer.PackArray(UpdateItem);
			packer.PackProtocolBase(heroDBData);
			packer.Pack_uint32(uTotal);
			packer.Pack_uint32(uBonus);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			heroDBData = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			uTotal = Unpacker.Get_uint32();
			uBonus = Unpacker.Get_uint32();
		}
	}

	public class C2M_LoadEquipBuffData : ProtocolBase
	{
		public long		lItemUniqueID;

		public C2M_LoadEquipBuffData()
		{
			ID = ProtocolID.C2M_LoadEquipBuffData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lItemUniqueID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lItemUniqueID = Unpacker.Get_int64();
		}
	}

	public class M2C_LoadEquipBuffData : ProtocolBase
	{
		public byte		result;
		public EQUIP_BUFF_SPEC_DATA[] aBuffSpecDatas = new EQUIP_BUFF_SPEC_DATA[0];

		public M2C_LoadEquipBuffData()
		{
			ID = ProtocolID.M2C_LoadEquipBuffData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackArray(aBuffSpecDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			aBuffSpecDatas = Unpacker.GetArray_ProtocolBase<EQUIP_BUFF_SPEC_DATA>();
		}
	}

	/// <summary>A request about the added effect of a hero's equipment of kind cType; each request of this form derives from it with its own ID.</summary>
	public abstract class C2M_EquipBuffRequest : ProtocolBase
	{
		public byte		cType;
		public long		lHeroUniqueID;

		/// <summary>
		/// Subclasses add no fields, so C2M_DrawEquipBuff and C2M_ChangeEquipBuff share this body:
		/// the type byte, then the hero id. They differ only in the ID their constructors set.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.Pack_int64(lHeroUniqueID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			lHeroUniqueID = Unpacker.Get_int64();
		}
	}

	public class C2M_DrawEquipBuff : C2M_EquipBuffRequest
	{
		public C2M_DrawEquipBuff()
		{
			ID = ProtocolID.C2M_DrawEquipBuff;
		}
	}

	public class M2C_DrawEquipBuff : ProtocolBase
	{
		public byte		result;
		public M2C_AccResData accResData = new M2C_AccResData();
		public M2C_PointsData pointData = new M2C_PointsData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];
		public DB_HERO_DATA heroDBData = new DB_HERO_DATA();
		/// <summary>
		/// The buff record is packed last, after the hero record, and is read back last.
		/// </summary>
		public DB_EQUIP_BUFF_DATA confirm = new DB_EQUIP_BUFF_DATA();

		public M2C_DrawEquipBuff()
		{
			ID = ProtocolID.M2C_DrawEquipBuff;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(pointData);
			packer.PackArray(UpdateItem);
			packer.PackProtocolBase(heroDBData);
			packer.PackProtocolBase(confirm);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			pointData = Unpacker.GetProtocolBase<M2C_PointsData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			heroDBData = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			confirm = Unpacker.GetProtocolBase<DB_EQUIP_BUFF_DATA>();
		}
	}

	public class C2M_ChangeEquipBuff : C2M_EquipBuffRequest
	{
		public C2M_ChangeEquipBuff()
		{
			ID = ProtocolID.C2M_ChangeEquipBuff;
		}
	}

	public class M2C_ChangeEquipBuff : ProtocolBase
	{
		public byte		result;
		public DB_HERO_DATA heroDBData = new DB_HERO_DATA();

		public M2C_ChangeEquipBuff()
		{
			ID = ProtocolID.M2C_ChangeEquipBuff;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(heroDBData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			heroDBData = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}

	/// <summary>
	/// Not derived from C2M_EquipBuffRequest. Both bytes come before both longs, so even the fields
	/// it shares with that class sit at different offsets.
	/// </summary>
	public class C2M_InjectEquipBuff : ProtocolBase
	{
		public byte		cType;
		public byte		cWayToDraw;
		public long		lHeroUniqueID;
		public long		lItemUniqueID;

		public C2M_InjectEquipBuff()
		{
			ID = ProtocolID.C2M_InjectEquipBuff;
		}

		/// <summary>
		/// This enum has a single member, ONE = 0. cWayToDraw is a plain byte with no typed
		/// accessor here, so a caller stores (byte)WayToDraw.ONE.
		/// </summary>
		public enum WayToDraw : byte { ONE = 0 }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.Pack_byte(cWayToDraw);
			packer.Pack_int64(lHeroUniqueID);
			packer.Pack_int64(lItemUniqueID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			cWayToDraw = Unpacker.Get_byte();
			lHeroUniqueID = Unpacker.Get_int64();
			lItemUniqueID = Unpacker.Get_int64();
		}
	}

	public class M2C_InjectEquipBuff : ProtocolBase
	{
		public byte		result;
		public M2C_AccResData accResData = new M2C_AccResData();
		public M2C_PointsData pointData = new M2C_PointsData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];
		public DB_HERO_DATA heroDBData = new DB_HERO_DATA();

		public M2C_InjectEquipBuff()
		{
			ID = ProtocolID.M2C_InjectEquipBuff;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(pointData);
			packer.PackArray(UpdateItem);
			packer.PackProtocolBase(heroDBData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			pointData = Unpacker.GetProtocolBase<M2C_PointsData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			heroDBData = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}

	/// <summary>
	/// Same byte-then-long order as C2M_EquipBuffRequest, but it is a separate class whose long is
	/// named lUniqueID.
	/// </summary>
	public class C2M_ExtractEquipBuff : ProtocolBase
	{
		public byte		cType;
		public long		lUniqueID;

		public C2M_ExtractEquipBuff()
		{
			ID = ProtocolID.C2M_ExtractEquipBuff;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.Pack_int64(lUniqueID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			lUniqueID = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// Same sequence as M2C_InjectEquipBuff but without the points record: result byte, account
	/// record, updated items, hero record.
	/// </summary>
	public class M2C_ExtractEquipBuff : ProtocolBase
	{
		public byte		result;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];
		public DB_HERO_DATA heroDBData = new DB_HERO_DATA();

		public M2C_ExtractEquipBuff()
		{
			ID = ProtocolID.M2C_ExtractEquipBuff;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(accResData);
			packer.PackArray(UpdateItem);
			packer.PackProtocolBase(heroDBData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			heroDBData = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}
}
