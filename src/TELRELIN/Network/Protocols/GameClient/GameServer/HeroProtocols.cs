/*
 * Defines message and record classes on top of ProtocolBase, each stamping its own ProtocolID in
 * its constructor. Every PackMembers writes the base members first and then its fields in
 * declaration order through BinaryPacker. The matching UnpackMembers reads them back in exactly
 * that order, so the two methods must always change together. Nested records such as DB_HERO_DATA,
 * DB_HERO_FEELING and DB_ITEM_DATA travel as embedded ProtocolBase values or arrays of them. Two
 * abstract bases hold the shared body of requests that name one hero or a list of heroes.
 * DB_HERO_DATA and DB_HERO_FEELING also have a comma-separated hex text form, written by
 * DefaultToString and read back by DefaultParse.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Wire layout is the base members, then int64 lUniqID, uint32 uXID, int32 nLevel, uint32
	/// uWeapon and uArmor, then eight uint32 values (the four W-prefixed ones before the four
	/// A-prefixed ones), and finally the two DB_EQUIP_BUFF_DATA records, weapon-side first.
	/// </summary>
	public class DB_HERO_DATA : ProtocolBase
	{
		public long		lUniqID;
		public uint		uXID;
		public int		nLevel;
		public uint		uWeapon;
		public uint		uArmor;
		public uint		uWReinATK;
		public uint		uWReinDEF;
		public uint		uWReinHP;
		public uint		uWReinCRIT;
		public uint		uAReinATK;
		public uint		uAReinDEF;
		public uint		uAReinHP;
		public uint		uAReinCRIT;
		/// <summary>
		/// Both buff records start as fresh instances, so a newly built DB_HERO_DATA has something
		/// to embed when packed. UnpackMembers and DefaultParse replace them with new objects
		/// rather than filling these.
		/// </summary>
		public DB_EQUIP_BUFF_DATA pWBuff = new DB_EQUIP_BUFF_DATA();
		public DB_EQUIP_BUFF_DATA pABuff = new DB_EQUIP_BUFF_DATA();

		public DB_HERO_DATA()
		{
			// Each constructor in this file stamps its own ProtocolID. The subclasses of the two
			// abstract request bases below set nothing else.
			ID = ProtocolID.DB_HERO_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			// base.PackMembers runs first here and in every override, and UnpackMembers mirrors
			// this, so the base members always lead the body.
			base.PackMembers(ref packer);
			// Field order and width here must match UnpackMembers call for call. Swapping two
			// uint32 calls would still read without error but put each value into the other field,
			// and changing a width shifts every later field.
			packer.Pack_int64(lUniqID);
			packer.Pack_uint32(uXID);
			packer.Pack_int32(nLevel);
			packer.Pack_uint32(uWeapon);
			packer.Pack_uint32(uArmor);
			packer.Pack_uint32(uWReinATK);
			packer.Pack_uint32(uWReinDEF);
			packer.Pack_uint32(uWReinHP);
			packer.Pack_uint32(uWReinCRIT);
			packer.Pack_uint32(uAReinATK);
			packer.Pack_uint32(uAReinDEF);
			packer.Pack_uint32(uAReinHP);
			packer.Pack_uint32(uAReinCRIT);
			packer.PackProtocolBase(pWBuff);
			packer.PackProtocolBase(pABuff);
		}

		/// <summary>
		/// Reads in exactly the order PackMembers wrote, starting with the base. Nothing here
		/// checks tags or lengths, so a misordered stream silently misassigns every later field.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lUniqID = Unpacker.Get_int64();
			uXID = Unpacker.Get_uint32();
			nLevel = Unpacker.Get_int32();
			uWeapon = Unpacker.Get_uint32();
			uArmor = Unpacker.Get_uint32();
			uWReinATK = Unpacker.Get_uint32();
			uWReinDEF = Unpacker.Get_uint32();
			uWReinHP = Unpacker.Get_uint32();
			uWReinCRIT = Unpacker.Get_uint32();
			uAReinATK = Unpacker.Get_uint32();
			uAReinDEF = Unpacker.Get_uint32();
			uAReinHP = Unpacker.Get_uint32();
			uAReinCRIT = Unpacker.Get_uint32();
			// Each nested buff comes back as a new instance from GetProtocolBase, replacing the
			// objects assigned at construction.
			pWBuff = Unpacker.GetProtocolBase<DB_EQUIP_BUFF_DATA>();
			pABuff = Unpacker.GetProtocolBase<DB_EQUIP_BUFF_DATA>();
		}

		/// <summary>
		/// The text form is the base output wrapped in braces, then each field as lowercase hex
		/// followed by a comma, then each buff in braces. For example, an empty base with lUniqID
		/// 255, uXID 16 and nLevel 10 starts "{},ff,10,a,". Negative ints appear as
		/// two's-complement hex, so nLevel -1 gives "ffffffff".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			// An empty base string still gets the braces, so output from this method always begins
			// with '{'. DefaultParse therefore always takes its brace branch for text produced
			// here.
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += lUniqID.ToString("x") + ",";
			p += uXID.ToString("x") + ",";
			p += nLevel.ToString("x") + ",";
			p += uWeapon.ToString("x") + ",";
			p += uArmor.ToString("x") + ",";
			p += uWReinATK.ToString("x") + ",";
			p += uWReinDEF.ToString("x") + ",";
			p += uWReinHP.ToString("x") + ",";
			p += uWReinCRIT.ToString("x") + ",";
			p += uAReinATK.ToString("x") + ",";
			p += uAReinDEF.ToString("x") + ",";
			p += uAReinHP.ToString("x") + ",";
			p += uAReinCRIT.ToString("x") + ",";
			// The buffs go through ToString rather than DefaultToString. Whatever that returns is
			// wrapped in braces and left for ParseProtocol to read back.
			p += "{" + pWBuff.ToString() + "}" + ",";
			p += "{" + pABuff.ToString() + "}" + ",";
			return p;
		}

		/// <summary>
		/// Consumes p from the front, field by field, in the same order DefaultToString writes. It
		/// returns false at the first helper that fails, without undoing fields already parsed. An
		/// empty string returns true and leaves every field untouched.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			// A leading '{' marks the base section: the brace is dropped, the base parses from
			// there, and then everything up to and including the first "}," is skipped. For
			// "{},ff,..." the base receives "},ff,...", and if it leaves that as is, the skip
			// leaves "ff,...". Without a leading brace the base section is not parsed at all.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			if (!ParseLong(ref p, ref lUniqID)) return false;
			if (!ParseUInt(ref p, ref uXID)) return false;
			if (!ParseInt(ref p, ref nLevel)) return false;
			if (!ParseUInt(ref p, ref uWeapon)) return false;
			if (!ParseUInt(ref p, ref uArmor)) return false;
			if (!ParseUInt(ref p, ref uWReinATK)) return false;
			if (!ParseUInt(ref p, ref uWReinDEF)) return false;
			if (!ParseUInt(ref p, ref uWReinHP)) return false;
			if (!ParseUInt(ref p, ref uWReinCRIT)) return false;
			if (!ParseUInt(ref p, ref uAReinATK)) return false;
			if (!ParseUInt(ref p, ref uAReinDEF)) return false;
			if (!ParseUInt(ref p, ref uAReinHP)) return false;
			if (!ParseUInt(ref p, ref uAReinCRIT)) return false;
			// ParseProtocol assigns through out, so pWBuff and pABuff are replaced by whatever it
			// yields whenever it returns, even when it returns false.
			if (!ParseProtocol<DB_EQUIP_BUFF_DATA>(ref p, out pWBuff)) return false;
			if (!ParseProtocol<DB_EQUIP_BUFF_DATA>(ref p, out pABuff)) return false;
			return true;
		}
	}

	/// <summary>
	/// Wire layout is the base members, then uint32 uPic_XID, then six int32 values: iFavorability
	/// followed by iNumericalA through iNumericalE. Its text form and parsing follow the
	/// DB_HERO_DATA scheme, with no nested records.
	/// </summary>
	public class DB_HERO_FEELING : ProtocolBase
	{
		public uint		uPic_XID;
		public int		iFavorability;
		public int		iNumericalA;
		public int		iNumericalB;
		public int		iNumericalC;
		public int		iNumericalD;
		public int		iNumericalE;

		public DB_HERO_FEELING()
		{
			ID = ProtocolID.DB_HERO_FEELING;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uPic_XID);
			packer.Pack_int32(iFavorability);
			packer.Pack_int32(iNumericalA);
			packer.Pack_int32(iNumericalB);
			packer.Pack_int32(iNumericalC);
			packer.Pack_int32(iNumericalD);
			packer.Pack_int32(iNumericalE);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uPic_XID = Unpacker.Get_uint32();
			iFavorability = Unpacker.Get_int32();
			iNumericalA = Unpacker.Get_int32();
			iNumericalB = Unpacker.Get_int32();
			iNumericalC = Unpacker.Get_int32();
			iNumericalD = Unpacker.Get_int32();
			iNumericalE = Unpacker.Get_int32();
		}

		/// <summary>
		/// With an empty base, uPic_XID 3 and iFavorability 20, the output starts "{},3,14,". A
		/// negative iFavorability such as -2 is written as "fffffffe".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += uPic_XID.ToString("x") + ",";
			p += iFavorability.ToString("x") + ",";
			p += iNumericalA.ToString("x") + ",";
			p += iNumericalB.ToString("x") + ",";
			p += iNumericalC.ToString("x") + ",";
			p += iNumericalD.ToString("x") + ",";
			p += iNumericalE.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// Empty input returns true with no change. A string without a leading '{' is parsed
		/// straight from uPic_XID, and the base section is skipped.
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
			if (!ParseUInt(ref p, ref uPic_XID)) return false;
			if (!ParseInt(ref p, ref iFavorability)) return false;
			if (!ParseInt(ref p, ref iNumericalA)) return false;
			if (!ParseInt(ref p, ref iNumericalB)) return false;
			if (!ParseInt(ref p, ref iNumericalC)) return false;
			if (!ParseInt(ref p, ref iNumericalD)) return false;
			if (!ParseInt(ref p, ref iNumericalE)) return false;
			return true;
		}
	}

	/// <summary>
	/// The body is the base members followed by a single int64 lUniqID. Unlike the C2M_HeroRequest
	/// subclasses, this class declares its own field and overrides.
	/// </summary>
	public class C2M_ChangeMainHero : ProtocolBase
	{
		public long lUniqID;

		public C2M_ChangeMainHero()
		{
			ID = ProtocolID.C2M_ChangeMainHero;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lUniqID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lUniqID = Unpacker.Get_int64();
		}
	}

	public class M2C_ChangeMainHero : ProtocolBase
	{
		public byte		cResult;
		/// <summary>
		/// Starts as an empty array. After UnpackMembers it holds whatever count the stream
		/// carried, which may be zero.
		/// </summary>
		public DB_HERO_DATA[] HeroDatas = new DB_HERO_DATA[0];

		public M2C_ChangeMainHero()
		{
			ID = ProtocolID.M2C_ChangeMainHero;
		}

		/// <summary>
		/// Values follow declaration order from OK = 0, so ERROR_BAG_FULL is 1,
		/// ERROR_HERO_NOT_FOUND is 2 and ERROR_HERO_IS_USING is 3.
		/// </summary>
		public enum RESULT : byte { OK = 0, ERROR_BAG_FULL, ERROR_HERO_NOT_FOUND, ERROR_HERO_IS_USING }

		/// <summary>
		/// Casts between the raw byte and RESULT without range checks. cResult 2 reads as
		/// ERROR_HERO_NOT_FOUND, while a byte such as 9 becomes an unnamed RESULT value rather than
		/// an error.
		/// </summary>
		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// The result byte comes before the hero array, and UnpackMembers reads them in that
			// order.
			packer.Pack_byte(cResult);
			packer.PackArray(HeroDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			HeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
		}
	}

	/// <summary>A request about one hero, lHeroUID; each request of this form derives from it with its own ID.</summary>
	public abstract class C2M_HeroRequest : ProtocolBase
	{
		/// <summary>
		/// Packed as one int64 right after the base members. Subclasses add no fields, so all their
		/// bodies share this exact layout.
		/// </summary>
		public long		lHeroUID;

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lHeroUID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lHeroUID = Unpacker.Get_int64();
		}
	}

	/// <summary>A request about the heroes picked, lHeroUIDs; each request of this form derives from it with its own ID.</summary>
	public abstract class C2M_HeroesRequest : ProtocolBase
	{
		/// <summary>
		/// Defaults to an empty array, so a request built without assigning it still has an array
		/// to pack. Unpacking replaces it with a new array from GetArray_int64.
		/// </summary>
		public long[] lHeroUIDs = new long[0];

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(lHeroUIDs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lHeroUIDs = Unpacker.GetArray_int64();
		}
	}

	/// <summary>
	/// The whole body comes from C2M_HeroesRequest: the base members, then lHeroUIDs.
	/// </summary>
	public class C2M_DeleteHero : C2M_HeroesRequest
	{
		public C2M_DeleteHero()
		{
			ID = ProtocolID.C2M_DeleteHero;
		}
	}

	/// <summary>
	/// Carries only the int64 array HerolUniqIDs. This is the same body layout as a
	/// C2M_HeroesRequest, but under a different ID.
	/// </summary>
	public class M2C_DeleteHero : ProtocolBase
	{
		public long[] HerolUniqIDs = new long[0];

		public M2C_DeleteHero()
		{
			ID = ProtocolID.M2C_DeleteHero;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(HerolUniqIDs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			HerolUniqIDs = Unpacker.GetArray_int64();
		}
	}

	/// <summary>
	/// Two uint32 arrays packed one after the other, each unpacked by its own GetArray_uint32 call.
	/// Nothing in this class ties their lengths together.
	/// </summary>
	public class M2C_UpdateLogHeros : ProtocolBase
	{
		public uint[] LogHeros = new uint[0];
		public uint[] uHeroPicIDs = new uint[0];

		public M2C_UpdateLogHeros()
		{
			ID = ProtocolID.M2C_UpdateLogHeros;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(LogHeros);
			packer.PackArray(uHeroPicIDs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			LogHeros = Unpacker.GetArray_uint32();
			uHeroPicIDs = Unpacker.GetArray_uint32();
		}
	}

	/// <summary>
	/// Sends LogParty as an int64 array. M2C_SaveParty returns a LogParty array after its result
	/// byte.
	/// </summary>
	public class C2M_SaveParty : ProtocolBase
	{
		public long[] LogParty = new long[0];

		public C2M_SaveParty()
		{
			ID = ProtocolID.C2M_SaveParty;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(LogParty);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			LogParty = Unpacker.GetArray_int64();
		}
	}

	public class M2C_SaveParty : ProtocolBase
	{
		public byte		cType;
		public long[] LogParty = new long[0];

		public M2C_SaveParty()
		{
			ID = ProtocolID.M2C_SaveParty;
		}

		/// <summary>
		/// cType is a plain byte with no typed accessor, so cast it to ResultType to compare.
		/// Values count up from SAVE_SUCCESS = 0 to FAIL_DB_DATA_ERR = 3.
		/// </summary>
		public enum ResultType : byte { SAVE_SUCCESS = 0, FAIL_HERO_NOT_FOUND, FAIL_HERO_HP_ZERO, FAIL_DB_DATA_ERR }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackArray(LogParty);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			LogParty = Unpacker.GetArray_int64();
		}
	}

	/// <summary>
	/// As with C2M_DeleteHero and C2M_FireHero, only the ID differs; the body is the inherited
	/// lHeroUIDs array.
	/// </summary>
	public class C2M_EatHero : C2M_HeroesRequest
	{
		public C2M_EatHero()
		{
			ID = ProtocolID.C2M_EatHero;
		}
	}

	/// <summary>
	/// Layout is a result byte, then two embedded records (M2C_AccResData before M2C_PointsData),
	/// then the int64 array removeHeroUID, with int32 nExp last. Both nested records start as fresh
	/// instances and are replaced on unpack.
	/// </summary>
	public class M2C_EatHero : ProtocolBase
	{
		public byte		cResultType;
		public M2C_AccResData accResData = new M2C_AccResData();
		public M2C_PointsData pointsData = new M2C_PointsData();
		public long[] removeHeroUID = new long[0];
		public int		nExp;

		public M2C_EatHero()
		{
			ID = ProtocolID.M2C_EatHero;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResultType);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(pointsData);
			packer.PackArray(removeHeroUID);
			packer.Pack_int32(nExp);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResultType = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			pointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
			removeHeroUID = Unpacker.GetArray_int64();
			nExp = Unpacker.Get_int32();
		}
	}

	public class C2M_FireHero : C2M_HeroesRequest
	{
		public C2M_FireHero()
		{
			ID = ProtocolID.C2M_FireHero;
		}
	}

	/// <summary>
	/// The body is one embedded M2C_AccResData after the base members.
	/// </summary>
	public class M2C_FireHero : ProtocolBase
	{
		public M2C_AccResData aAccResData = new M2C_AccResData();

		public M2C_FireHero()
		{
			ID = ProtocolID.M2C_FireHero;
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
	/// Uses the single-hero base, so the body is the base members plus lHeroUID. C2M_BlessRankUp,
	/// C2M_AwakeningRankUp, C2M_GetExplodeData and C2M_Explode share this same layout.
	/// </summary>
	public class C2M_RankUp : C2M_HeroRequest
	{
		public C2M_RankUp()
		{
			ID = ProtocolID.C2M_RankUp;
		}
	}

	/// <summary>
	/// itemData travels as an array here, whereas M2C_BlessRankUp sends a single DB_ITEM_DATA in
	/// the same position. The two replies therefore cannot be decoded with each other's
	/// UnpackMembers, even though their fields share names.
	/// </summary>
	public class M2C_RankUp : ProtocolBase
	{
		public byte		cType;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_ITEM_DATA[] itemData = new DB_ITEM_DATA[0];
		public DB_HERO_DATA HeroDBdata = new DB_HERO_DATA();

		public M2C_RankUp()
		{
			ID = ProtocolID.M2C_RankUp;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackProtocolBase(accResData);
			packer.PackArray(itemData);
			packer.PackProtocolBase(HeroDBdata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			itemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			HeroDBdata = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}

	public class C2M_BlessRankUp : C2M_HeroRequest
	{
		public C2M_BlessRankUp()
		{
			ID = ProtocolID.C2M_BlessRankUp;
		}
	}

	public class M2C_BlessRankUp : ProtocolBase
	{
		public byte		cType;
		public M2C_AccResData accResData = new M2C_AccResData();
		/// <summary>
		/// A single embedded record, not an array: both sides use PackProtocolBase and
		/// GetProtocolBase for it.
		/// </summary>
		public DB_ITEM_DATA itemData = new DB_ITEM_DATA();
		public DB_HERO_DATA HeroDBdata = new DB_HERO_DATA();

		public M2C_BlessRankUp()
		{
			ID = ProtocolID.M2C_BlessRankUp;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(itemData);
			packer.PackProtocolBase(HeroDBdata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			itemData = Unpacker.GetProtocolBase<DB_ITEM_DATA>();
			HeroDBdata = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}

	public class C2M_AwakeningRankUp : C2M_HeroRequest
	{
		public C2M_AwakeningRankUp()
		{
			ID = ProtocolID.C2M_AwakeningRankUp;
		}
	}

	public class M2C_AwakeningRankUp : ProtocolBase
	{
		public byte		cResult;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_ITEM_DATA[] itemData = new DB_ITEM_DATA[0];
		public DB_HERO_DATA HeroDBdata = new DB_HERO_DATA();

		public M2C_AwakeningRankUp()
		{
			ID = ProtocolID.M2C_AwakeningRankUp;
		}

		/// <summary>
		/// cResult is stored as a raw byte. Values run from USE_SUCCESS = 0 through FAIL_MAX_RANK =
		/// 4 in declaration order.
		/// </summary>
		public enum ResultType : byte { USE_SUCCESS = 0, FAIL_ITEM_NOT_ENOUGH, FAIL_HERO_LEVEL_NOT_ENOUGH, FAIL_CANOT_USE, FAIL_MAX_RANK }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(accResData);
			packer.PackArray(itemData);
			packer.PackProtocolBase(HeroDBdata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			itemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			HeroDBdata = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}

	public class C2M_GetExplodeData : C2M_HeroRequest
	{
		public C2M_GetExplodeData()
		{
			ID = ProtocolID.C2M_GetExplodeData;
		}
	}

	/// <summary>
	/// A result byte, then two uint32 arrays with uCertainlyGets before uOddsGets. Reading them in
	/// swapped order would raise no error; the contents would simply be exchanged.
	/// </summary>
	public class M2C_GetExplodeData : ProtocolBase
	{
		public byte		cType;
		public uint[] uCertainlyGets = new uint[0];
		public uint[] uOddsGets = new uint[0];

		public M2C_GetExplodeData()
		{
			ID = ProtocolID.M2C_GetExplodeData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackArray(uCertainlyGets);
			packer.PackArray(uOddsGets);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			uCertainlyGets = Unpacker.GetArray_uint32();
			uOddsGets = Unpacker.GetArray_uint32();
		}
	}

	public class C2M_Explode : C2M_HeroRequest
	{
		public C2M_Explode()
		{
			ID = ProtocolID.C2M_Explode;
		}
	}

	/// <summary>
	/// After cType come two embedded records, the DB_ITEM_DATA array, the hero record, the string
	/// pComment and finally the uint32 array GetItemIDs. A change in any position shifts everything
	/// after it.
	/// </summary>
	public class M2C_Explode : ProtocolBase
	{
		public byte		cType;
		public M2C_AccResData accResData = new M2C_AccResData();
		public M2C_PointsData pointsData = new M2C_PointsData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];
		public DB_HERO_DATA HeroDBdata = new DB_HERO_DATA();
		/// <summary>
		/// Starts as string.Empty, so a reply built without a comment still hands Pack_string a
		/// non-null value.
		/// </summary>
		public string		pComment = string.Empty;
		public uint[] GetItemIDs = new uint[0];

		public M2C_Explode()
		{
			ID = ProtocolID.M2C_Explode;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(pointsData);
			packer.PackArray(UpdateItem);
			packer.PackProtocolBase(HeroDBdata);
			packer.Pack_string(pComment);
			packer.PackArray(GetItemIDs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			pointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			HeroDBdata = Unpacker.GetProtocolBase<DB_HERO_DATA>();
			pComment = Unpacker.Get_string();
			GetItemIDs = Unpacker.GetArray_uint32();
		}
	}

	/// <summary>
	/// The request body is uint32 uXID followed by one byte bAction.
	/// </summary>
	public class C2M_PrincessMaker : ProtocolBase
	{
		public uint		uXID;
		public byte		bAction;

		public C2M_PrincessMaker()
		{
			ID = ProtocolID.C2M_PrincessMaker;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uXID);
			packer.Pack_byte(bAction);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uXID = Unpacker.Get_uint32();
			bAction = Unpacker.Get_byte();
		}
	}

	/// <summary>
	/// Reply layout is a result byte, a bAction byte, the embedded DB_HERO_FEELING, five standalone
	/// int32 values, then an embedded PlayerDBData.
	/// </summary>
	public class M2C_PrincessMaker : ProtocolBase
	{
		public byte		result;
		public byte		bAction;
		public DB_HERO_FEELING cHerofeeling = new DB_HERO_FEELING();
		/// <summary>
		/// These five int32 fields are packed separately from the ones inside cHerofeeling and sit
		/// after it on the wire. This class does not keep the two sets in step.
		/// </summary>
		public int		iNumericalA;
		public int		iNumericalB;
		public int		iNumericalC;
		public int		iNumericalD;
		public int		iNumericalE;
		public PlayerDBData mySelfData = new PlayerDBData();

		public M2C_PrincessMaker()
		{
			ID = ProtocolID.M2C_PrincessMaker;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.Pack_byte(bAction);
			packer.PackProtocolBase(cHerofeeling);
			packer.Pack_int32(iNumericalA);
			packer.Pack_int32(iNumericalB);
			packer.Pack_int32(iNumericalC);
			packer.Pack_int32(iNumericalD);
			packer.Pack_int32(iNumericalE);
			packer.PackProtocolBase(mySelfData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			bAction = Unpacker.Get_byte();
			cHerofeeling = Unpacker.GetProtocolBase<DB_HERO_FEELING>();
			iNumericalA = Unpacker.Get_int32();
			iNumericalB = Unpacker.Get_int32();
			iNumericalC = Unpacker.Get_int32();
			iNumericalD = Unpacker.Get_int32();
			iNumericalE = Unpacker.Get_int32();
			mySelfData = Unpacker.GetProtocolBase<PlayerDBData>();
		}
	}

	/// <summary>
	/// Has no fields of its own, and both overrides only call the base. The body is just the base
	/// members, and the message is told apart by its ID alone.
	/// </summary>
	public class C2M_BuyInteractiveTimes : ProtocolBase
	{
		public C2M_BuyInteractiveTimes()
		{
			ID = ProtocolID.C2M_BuyInteractiveTimes;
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
	/// Layout is a result byte, a DB_ITEM_DATA array, then an embedded PlayerDBData, read back in
	/// the same order.
	/// </summary>
	public class M2C_BuyInteractiveTimes : ProtocolBase
	{
		public byte		result;
		public DB_ITEM_DATA[] newItemDatas = new DB_ITEM_DATA[0];
		public PlayerDBData mySelfData = new PlayerDBData();

		public M2C_BuyInteractiveTimes()
		{
			ID = ProtocolID.M2C_BuyInteractiveTimes;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackArray(newItemDatas);
			packer.PackProtocolBase(mySelfData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			newItemDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			mySelfData = Unpacker.GetProtocolBase<PlayerDBData>();
		}
	}

	/// <summary>
	/// The request body is uint32 uXID followed by int64 lItemUniqueID; the 32-bit field comes
	/// first on the wire.
	/// </summary>
	public class C2M_GivePresentToHero : ProtocolBase
	{
		public uint		uXID;
		public long		lItemUniqueID;

		public C2M_GivePresentToHero()
		{
			ID = ProtocolID.C2M_GivePresentToHero;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uXID);
			packer.Pack_int64(lItemUniqueID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uXID = Unpacker.Get_uint32();
			lItemUniqueID = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// Reply layout is a result byte, then the DB_ITEM_DATA array cItemData, then the embedded
	/// DB_HERO_FEELING. The nested record is replaced by a new instance on unpack.
	/// </summary>
	public class M2C_GivePresentToHero : ProtocolBase
	{
		public byte		result;
		public DB_ITEM_DATA[] cItemData = new DB_ITEM_DATA[0];
		public DB_HERO_FEELING cHerofeeling = new DB_HERO_FEELING();

		public M2C_GivePresentToHero()
		{
			ID = ProtocolID.M2C_GivePresentToHero;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackArray(cItemData);
			packer.PackProtocolBase(cHerofeeling);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			cItemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			cHerofeeling = Unpacker.GetProtocolBase<DB_HERO_FEELING>();
		}
	}
}
