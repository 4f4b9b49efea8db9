/*
 * Declares the adventure messages: requests named C2M_, replies named M2C_, and the
 * DB_ADVANTURE_DATA record that the replies carry. Each constructor sets the class's ProtocolID.
 * Each PackMembers/UnpackMembers pair calls the base first and then handles the fields in one
 * shared order; changing one side alone shifts every later field on the wire. Replies carry other
 * records either as arrays (a U32 count plus elements) or as single nested protocols (fields only,
 * with no count and no ID). Only DB_ADVANTURE_DATA also has a text form.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Inside a reply each record takes 9 bytes: the index byte, then the 8-byte time.
	/// </summary>
	public class DB_ADVANTURE_DATA : ProtocolBase
	{
		public byte		cAdvantureIndex;
		public long		lFinishTime;

		public DB_ADVANTURE_DATA()
		{
			ID = ProtocolID.DB_ADVANTURE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cAdvantureIndex);
			packer.Pack_int64(lFinishTime);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cAdvantureIndex = Unpacker.Get_byte();
			lFinishTime = Unpacker.Get_int64();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Index 3 and time 31 give "{},3,1f,"; the leading "{}," stands for the empty base
			// text.
			p += cAdvantureIndex.ToString("x") + ",";
			p += lFinishTime.ToString("x") + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// An empty string parses as success and leaves both fields unchanged.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// Skips past the first "}," after the brace. For base text "{}" it is at offset 0.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			if (!ParseByte(ref p, ref cAdvantureIndex)) return false;
			if (!ParseLong(ref p, ref lFinishTime)) return false;
			return true;
		}
	}

	public class C2M_StartAdvanture : ProtocolBase
	{
		public byte		cAdvantureIndex;
		public long		lHeroUniqID;

		public C2M_StartAdvanture()
		{
			ID = ProtocolID.C2M_StartAdvanture;
		}

		/// <summary>
		/// Packed with Pack, this request is 13 bytes: the 4-byte ID, the index byte and the 8-byte
		/// hero ID.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cAdvantureIndex);
			packer.Pack_int64(lHeroUniqID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cAdvantureIndex = Unpacker.Get_byte();
			lHeroUniqID = Unpacker.Get_int64();
		}
	}

	public class M2C_StartAdvanture : ProtocolBase
	{
		public byte		cResult;
		/// <summary>
		/// The arrays and nested records start non-null, so a new reply packs as zero counts and
		/// empty records. Each array element must be non-null, since PackArray throws on null.
		/// </summary>
		public DB_ADVANTURE_DATA[] AdvantureDBDatas = new DB_ADVANTURE_DATA[0];
		public DB_HERO_DATA[] HeroDBDatas = new DB_HERO_DATA[0];
		public DB_ITEM_DATA[] ItemDBDatas = new DB_ITEM_DATA[0];
		public M2C_AccResData accResData = new M2C_AccResData();
		public M2C_PointsData pointsData = new M2C_PointsData();

		public M2C_StartAdvanture()
		{
			ID = ProtocolID.M2C_StartAdvanture;
		}

		/// <summary>
		/// Values count up from SUCCESS = 0, so ADVANTURE_DICE_NOTENOUGH is 6. The byte sent is
		/// this value.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, ADVANTURE_FULL, ADVANTURE_STAMINANOTENOUGH, ADVANTURE_NOTENOUGH_BAGCELL, ADVANTURE_ITEM_NOITEM, ADVANTURE_HERO_CONTAINS_BLACK_LIST_FILTER, ADVANTURE_DICE_NOTENOUGH }

		public RESULT GetAndSetResult
		{
			// Any byte converts, including bytes with no named value.
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			// Three counted arrays come first, then two records with no count. UnpackMembers must
			// read them in exactly this order.
			packer.PackArray(AdvantureDBDatas);
			packer.PackArray(HeroDBDatas);
			packer.PackArray(ItemDBDatas);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(pointsData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			AdvantureDBDatas = Unpacker.GetArray_ProtocolBase<DB_ADVANTURE_DATA>();
			HeroDBDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			ItemDBDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			pointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
		}
	}

	public class C2M_AdvantureAddSpeed : ProtocolBase
	{
		public byte		cAdvantureIndex;

		public C2M_AdvantureAddSpeed()
		{
			ID = ProtocolID.C2M_AdvantureAddSpeed;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cAdvantureIndex);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cAdvantureIndex = Unpacker.Get_byte();
		}
	}

	public class M2C_AdvantureAddSpeed : ProtocolBase
	{
		public DB_ADVANTURE_DATA UpdateData = new DB_ADVANTURE_DATA();
		public M2C_AccResData accResData = new M2C_AccResData();
		public M2C_PointsData pointsData = new M2C_PointsData();

		public M2C_AdvantureAddSpeed()
		{
			ID = ProtocolID.M2C_AdvantureAddSpeed;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Three nested records sit back to back with no counts; the length of each comes from
			// its own fields.
			packer.PackProtocolBase(UpdateData);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(pointsData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			UpdateData = Unpacker.GetProtocolBase<DB_ADVANTURE_DATA>();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			pointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
		}
	}

	public class C2M_RemoveAdvanture : ProtocolBase
	{
		public byte		cIndex;

		public C2M_RemoveAdvanture()
		{
			ID = ProtocolID.C2M_RemoveAdvanture;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cIndex);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cIndex = Unpacker.Get_byte();
		}
	}

	public class M2C_RemoveAdvanture : ProtocolBase
	{
		public byte		cResult;
		public byte		cIndex;
		public DB_HERO_DATA HeroDBData = new DB_HERO_DATA();

		public M2C_RemoveAdvanture()
		{
			ID = ProtocolID.M2C_RemoveAdvanture;
		}

		/// <summary>
		/// SUCCESS is 0, NO_EXIST_HERO 1 and WRONG_CONDITION 2.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, NO_EXIST_HERO, WRONG_CONDITION }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.Pack_byte(cIndex);
			packer.PackProtocolBase(HeroDBData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			cIndex = Unpacker.Get_byte();
			HeroDBData = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}

	public class C2M_FinishAdvanture : ProtocolBase
	{
		public byte[] cIndexs = new byte[0];

		public C2M_FinishAdvanture()
		{
			ID = ProtocolID.C2M_FinishAdvanture;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Indexes {1, 4} pack as a 4-byte count of 2 followed by the bytes 1 and 4: six bytes
			// after the ID.
			packer.PackArray(cIndexs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cIndexs = Unpacker.GetArray_byte();
		}
	}

	public class M2C_FinishAdvanture : ProtocolBase
	{
		public byte		cResult;
		public byte[] cIndexs = new byte[0];
		public int		pExp;
		public uint[] ItemIDs = new uint[0];
		public DB_HERO_DATA[] HeroDatas = new DB_HERO_DATA[0];
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];
		public M2C_AccResData accResData = new M2C_AccResData();
		public M2C_PointsData pointsData = new M2C_PointsData();

		public M2C_FinishAdvanture()
		{
			ID = ProtocolID.M2C_FinishAdvanture;
		}

		/// <summary>
		/// Runs from SUCCESS at 0 to NO_ENOUGH_POINT at 3.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, NO_DATA, INVALID_DATA, NO_ENOUGH_POINT }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			// cIndexs starts 1 byte into the fields. Every later offset depends on the lengths of
			// the arrays before it.
			packer.PackArray(cIndexs);
			packer.Pack_int32(pExp);
			packer.PackArray(ItemIDs);
			packer.PackArray(HeroDatas);
			packer.PackArray(UpdateItem);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(pointsData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			cIndexs = Unpacker.GetArray_byte();
			pExp = Unpacker.Get_int32();
			ItemIDs = Unpacker.GetArray_uint32();
			HeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			pointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
		}
	}
}
