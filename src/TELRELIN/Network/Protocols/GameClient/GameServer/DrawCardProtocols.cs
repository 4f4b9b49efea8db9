/*
 * Defines the draw-card messages and the records they carry. DRAWCARD_DATA_EX bundles one
 * schedule, limit, gift and special-draw record with log, hero, item and int lists, and
 * M2C_GetDrawcardSchedule sends an array of these bundles. The records implement both the binary
 * PackMembers/UnpackMembers pair and the comma-separated DefaultToString/DefaultParse pair. In the
 * text form numbers are lowercase hex, strings pass through ValueToString, nested records sit in
 * braces, and arrays go through ArrayToString. C2M_ classes carry at most a type byte and a
 * ten-draw flag. M2C_DrawCard and M2C_DrawItem return hero or item records together with a
 * DB_DRAWCARD_LIMIT_DATA.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Starts with every nested record default-constructed and every list empty, so a bundle can be
	/// packed before all of its parts are filled.
	/// </summary>
	public class DRAWCARD_DATA_EX : ProtocolBase
	{
		public DB_DRAWCARD_SCHEDULE_DATA drawcardSchedule = new DB_DRAWCARD_SCHEDULE_DATA();
		public DB_DRAWCARD_LIMIT_DATA dbDrawcardLimit = new DB_DRAWCARD_LIMIT_DATA();
		public DB_DRAWCARD_GIFT_DATA drawcardGift = new DB_DRAWCARD_GIFT_DATA();
		public DB_SPDRAW_CARD_DATA dbSpDrawcardData = new DB_SPDRAW_CARD_DATA();
		public DrawCardLog[] drawcardLog = new DrawCardLog[0];
		public DrawCardInfo[] getHeroList = new DrawCardInfo[0];
		public uint[] getItemList = new uint[0];
		/// <summary>
		/// nProbs and getItemList are separate arrays with independent lengths; nothing in this
		/// class ties one to the other.
		/// </summary>
		public int[] nProbs = new int[0];

		public DRAWCARD_DATA_EX()
		{
			ID = ProtocolID.DRAWCARD_DATA_EX;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			// Four nested records come first, then four arrays; UnpackMembers reads the same eight
			// parts in this order, and a mismatch shifts every later field.
			base.PackMembers(ref packer);
			packer.PackProtocolBase(drawcardSchedule);
			packer.PackProtocolBase(dbDrawcardLimit);
			packer.PackProtocolBase(drawcardGift);
			packer.PackProtocolBase(dbSpDrawcardData);
			packer.PackArray(drawcardLog);
			packer.PackArray(getHeroList);
			packer.PackArray(getItemList);
			packer.PackArray(nProbs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			drawcardSchedule = Unpacker.GetProtocolBase<DB_DRAWCARD_SCHEDULE_DATA>();
			dbDrawcardLimit = Unpacker.GetProtocolBase<DB_DRAWCARD_LIMIT_DATA>();
			drawcardGift = Unpacker.GetProtocolBase<DB_DRAWCARD_GIFT_DATA>();
			dbSpDrawcardData = Unpacker.GetProtocolBase<DB_SPDRAW_CARD_DATA>();
			drawcardLog = Unpacker.GetArray_ProtocolBase<DrawCardLog>();
			getHeroList = Unpacker.GetArray_ProtocolBase<DrawCardInfo>();
			getItemList = Unpacker.GetArray_uint32();
			nProbs = Unpacker.GetArray_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Nested records use ToString() wrapped in braces while the four arrays go through
			// ArrayToString; DefaultParse expects these eight parts in exactly this order.
			p += "{" + drawcardSchedule.ToString() + "}" + ",";
			p += "{" + dbDrawcardLimit.ToString() + "}" + ",";
			p += "{" + drawcardGift.ToString() + "}" + ",";
			p += "{" + dbSpDrawcardData.ToString() + "}" + ",";
			p += ArrayToString(drawcardLog) + ",";
			p += ArrayToString(getHeroList) + ",";
			p += ArrayToString(getItemList) + ",";
			p += ArrayToString(nProbs) + ",";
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
			// Each ParseProtocol or ParseArray call consumes one part from p and assigns its out
			// field; returning false at the first bad part leaves the later fields as they were.
			if (!ParseProtocol<DB_DRAWCARD_SCHEDULE_DATA>(ref p, out drawcardSchedule)) return false;
			if (!ParseProtocol<DB_DRAWCARD_LIMIT_DATA>(ref p, out dbDrawcardLimit)) return false;
			if (!ParseProtocol<DB_DRAWCARD_GIFT_DATA>(ref p, out drawcardGift)) return false;
			if (!ParseProtocol<DB_SPDRAW_CARD_DATA>(ref p, out dbSpDrawcardData)) return false;
			if (!ParseArray<DrawCardLog>(ref p, out drawcardLog)) return false;
			if (!ParseArray<DrawCardInfo>(ref p, out getHeroList)) return false;
			// Primitive lists use the generic ParseArray with uint and int so each element is
			// parsed as the matching numeric type.
			if (!ParseArray<uint>(ref p, out getItemList)) return false;
			if (!ParseArray<int>(ref p, out nProbs)) return false;
			return true;
		}
	}

	/// <summary>
	/// Describes one draw schedule: an int id, two single-byte codes, two strings, a picture ID and
	/// four int32 price and limit values.
	/// </summary>
	public class DB_DRAWCARD_SCHEDULE_DATA : ProtocolBase
	{
		public int		id;
		public byte		drawType;
		public byte		currency;
		public string		title = string.Empty;
		public string		tendrawText = string.Empty;
		public int		bannerPicId;
		public int		onedrawPrice;
		public int		tendrawPrice;
		public int		onedrawLimit;
		public int		tendrawLimit;

		public DB_DRAWCARD_SCHEDULE_DATA()
		{
			ID = ProtocolID.DB_DRAWCARD_SCHEDULE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Bytes and strings are interleaved with ints; UnpackMembers calls Get_byte twice and
			// Get_string twice at the same positions, so changing one field's width here breaks
			// every field after it.
			packer.Pack_int32(id);
			packer.Pack_byte(drawType);
			packer.Pack_byte(currency);
			packer.Pack_string(title);
			packer.Pack_string(tendrawText);
			packer.Pack_int32(bannerPicId);
			packer.Pack_int32(onedrawPrice);
			packer.Pack_int32(tendrawPrice);
			packer.Pack_int32(onedrawLimit);
			packer.Pack_int32(tendrawLimit);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			id = Unpacker.Get_int32();
			drawType = Unpacker.Get_byte();
			currency = Unpacker.Get_byte();
			title = Unpacker.Get_string();
			tendrawText = Unpacker.Get_string();
			bannerPicId = Unpacker.Get_int32();
			onedrawPrice = Unpacker.Get_int32();
			tendrawPrice = Unpacker.Get_int32();
			onedrawLimit = Unpacker.Get_int32();
			tendrawLimit = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += id.ToString("x") + ",";
			// Byte fields also print as hex, so a drawType of 10 becomes "a"; ParseByte reads it
			// back in the same slot.
			p += drawType.ToString("x") + ",";
			p += currency.ToString("x") + ",";
			// Strings pass through ValueToString before the separator, and ParseString reads them
			// back in the matching position.
			p += ValueToString(title) + ",";
			p += ValueToString(tendrawText) + ",";
			p += bannerPicId.ToString("x") + ",";
			p += onedrawPrice.ToString("x") + ",";
			p += tendrawPrice.ToString("x") + ",";
			p += onedrawLimit.ToString("x") + ",";
			p += tendrawLimit.ToString("x") + ",";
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
			if (!ParseInt(ref p, ref id)) return false;
			if (!ParseByte(ref p, ref drawType)) return false;
			if (!ParseByte(ref p, ref currency)) return false;
			if (!ParseString(ref p, ref title)) return false;
			if (!ParseString(ref p, ref tendrawText)) return false;
			if (!ParseInt(ref p, ref bannerPicId)) return false;
			if (!ParseInt(ref p, ref onedrawPrice)) return false;
			if (!ParseInt(ref p, ref tendrawPrice)) return false;
			if (!ParseInt(ref p, ref onedrawLimit)) return false;
			if (!ParseInt(ref p, ref tendrawLimit)) return false;
			return true;
		}
	}

	public class DB_DRAWCARD_LIMIT_DATA : ProtocolBase
	{
		/// <summary>
		/// Three int32 values: the schedule they belong to and two draw counters, sent back inside
		/// both M2C_DrawCard and M2C_DrawItem.
		/// </summary>
		public int		scheduleID;
		public int		onedrawTimes;
		public int		tendrawTimes;

		public DB_DRAWCARD_LIMIT_DATA()
		{
			ID = ProtocolID.DB_DRAWCARD_LIMIT_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(scheduleID);
			packer.Pack_int32(onedrawTimes);
			packer.Pack_int32(tendrawTimes);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			scheduleID = Unpacker.Get_int32();
			onedrawTimes = Unpacker.Get_int32();
			tendrawTimes = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// With empty base text, scheduleID 3, onedrawTimes 0 and tendrawTimes 12 give
			// "{},3,0,c,".
			p += scheduleID.ToString("x") + ",";
			p += onedrawTimes.ToString("x") + ",";
			p += tendrawTimes.ToString("x") + ",";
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
			if (!ParseInt(ref p, ref scheduleID)) return false;
			if (!ParseInt(ref p, ref onedrawTimes)) return false;
			if (!ParseInt(ref p, ref tendrawTimes)) return false;
			return true;
		}
	}

	public class DB_DRAWCARD_GIFT_DATA : ProtocolBase
	{
		public int		id;
		/// <summary>
		/// Start and end times are int64 and pass through Pack_int64, Get_int64 and ParseLong in
		/// this order.
		/// </summary>
		public long		lStartTime;
		public long		lEndTime;

		public DB_DRAWCARD_GIFT_DATA()
		{
			ID = ProtocolID.DB_DRAWCARD_GIFT_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(id);
			packer.Pack_int64(lStartTime);
			packer.Pack_int64(lEndTime);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			id = Unpacker.Get_int32();
			lStartTime = Unpacker.Get_int64();
			lEndTime = Unpacker.Get_int64();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += id.ToString("x") + ",";
			p += lStartTime.ToString("x") + ",";
			p += lEndTime.ToString("x") + ",";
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
			if (!ParseInt(ref p, ref id)) return false;
			if (!ParseLong(ref p, ref lStartTime)) return false;
			if (!ParseLong(ref p, ref lEndTime)) return false;
			return true;
		}
	}

	/// <summary>
	/// A byte type code paired with an int32 count; it is the element type of
	/// M2C_DrawCardTimesData.DrawCardTimes.
	/// </summary>
	public class DB_DRAWCARD_TIMES_DATA : ProtocolBase
	{
		public byte		drawType;
		public int		times;

		public DB_DRAWCARD_TIMES_DATA()
		{
			ID = ProtocolID.DB_DRAWCARD_TIMES_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(drawType);
			packer.Pack_int32(times);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			drawType = Unpacker.Get_byte();
			times = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += drawType.ToString("x") + ",";
			p += times.ToString("x") + ",";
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
			if (!ParseByte(ref p, ref drawType)) return false;
			if (!ParseInt(ref p, ref times)) return false;
			return true;
		}
	}

	public class DB_SPDRAW_CARD_DATA : ProtocolBase
	{
		/// <summary>
		/// Both lists hold HeroStatus records, each with a hero ID, an index and a count, rather
		/// than plain integers.
		/// </summary>
		public HeroStatus[] nBaseLastTimes = new HeroStatus[0];
		public HeroStatus[] nDrawTimes = new HeroStatus[0];

		public DB_SPDRAW_CARD_DATA()
		{
			ID = ProtocolID.DB_SPDRAW_CARD_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(nBaseLastTimes);
			packer.PackArray(nDrawTimes);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nBaseLastTimes = Unpacker.GetArray_ProtocolBase<HeroStatus>();
			nDrawTimes = Unpacker.GetArray_ProtocolBase<HeroStatus>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += ArrayToString(nBaseLastTimes) + ",";
			p += ArrayToString(nDrawTimes) + ",";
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
			if (!ParseArray<HeroStatus>(ref p, out nBaseLastTimes)) return false;
			if (!ParseArray<HeroStatus>(ref p, out nDrawTimes)) return false;
			return true;
		}
	}

	/// <summary>
	/// Per-hero record of one unsigned ID and two signed ints; it is the element type of both lists
	/// in DB_SPDRAW_CARD_DATA.
	/// </summary>
	public class HeroStatus : ProtocolBase
	{
		public uint		uHeroID;
		public int		nIndex;
		public int		nLastTimes;

		public HeroStatus()
		{
			ID = ProtocolID.HeroStatus;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uHeroID);
			packer.Pack_int32(nIndex);
			packer.Pack_int32(nLastTimes);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uHeroID = Unpacker.Get_uint32();
			nIndex = Unpacker.Get_int32();
			nLastTimes = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// uHeroID prints as unsigned hex, while nIndex and nLastTimes print as signed values,
			// in two's-complement hex when negative.
			p += uHeroID.ToString("x") + ",";
			p += nIndex.ToString("x") + ",";
			p += nLastTimes.ToString("x") + ",";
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
			if (!ParseUInt(ref p, ref uHeroID)) return false;
			if (!ParseInt(ref p, ref nIndex)) return false;
			if (!ParseInt(ref p, ref nLastTimes)) return false;
			return true;
		}
	}

	/// <summary>
	/// Entry of DRAWCARD_DATA_EX.drawcardLog that pairs a uint32 xid with a player name string.
	/// </summary>
	public class DrawCardLog : ProtocolBase
	{
		public uint		xid;
		/// <summary>
		/// Defaults to empty, so the record packs and prints without a null string.
		/// </summary>
		public string		playerName = string.Empty;

		public DrawCardLog()
		{
			ID = ProtocolID.DrawCardLog;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(xid);
			packer.Pack_string(playerName);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			xid = Unpacker.Get_uint32();
			playerName = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += xid.ToString("x") + ",";
			p += ValueToString(playerName) + ",";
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
			if (!ParseUInt(ref p, ref xid)) return false;
			if (!ParseString(ref p, ref playerName)) return false;
			return true;
		}
	}

	/// <summary>
	/// Element of DRAWCARD_DATA_EX.getHeroList: an unsigned hero ID and a signed nSort, in that
	/// order in both the binary and text forms.
	/// </summary>
	public class DrawCardInfo : ProtocolBase
	{
		public uint		uHeroID;
		public int		nSort;

		public DrawCardInfo()
		{
			ID = ProtocolID.DrawCardInfo;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uHeroID);
			packer.Pack_int32(nSort);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uHeroID = Unpacker.Get_uint32();
			nSort = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += uHeroID.ToString("x") + ",";
			p += nSort.ToString("x") + ",";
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
			if (!ParseUInt(ref p, ref uHeroID)) return false;
			if (!ParseInt(ref p, ref nSort)) return false;
			return true;
		}
	}

	/// <summary>
	/// Carries no fields, so its payload is just the base members.
	/// </summary>
	public class C2M_DrawCard : ProtocolBase
	{
		public C2M_DrawCard()
		{
			ID = ProtocolID.C2M_DrawCard;
		}

		public enum Colume : byte { }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}
	}

	public class C2M_DrawCardNew : ProtocolBase
	{
		public byte		cType;
		/// <summary>
		/// Single boolean packed right after cType; UnpackMembers reads the byte and then the
		/// boolean.
		/// </summary>
		public bool		bTenDraw;

		public C2M_DrawCardNew()
		{
			ID = ProtocolID.C2M_DrawCardNew;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.Pack_boolean(bTenDraw);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			bTenDraw = Unpacker.Get_boolean();
		}
	}

	/// <summary>
	/// Same byte-plus-boolean layout as C2M_DrawCardNew under a different protocol ID.
	/// </summary>
	public class C2M_DrawItem : ProtocolBase
	{
		public byte		cType;
		public bool		bTenDraw;

		public C2M_DrawItem()
		{
			ID = ProtocolID.C2M_DrawItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
			packer.Pack_boolean(bTenDraw);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
			bTenDraw = Unpacker.Get_boolean();
		}
	}

	public class C2M_GetDrawcardSchedule : ProtocolBase
	{
		public C2M_GetDrawcardSchedule()
		{
			ID = ProtocolID.C2M_GetDrawcardSchedule;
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
	/// A single cType byte is the whole payload beyond the base members.
	/// </summary>
	public class C2M_ResetDrawPool : ProtocolBase
	{
		public byte		cType;

		public C2M_ResetDrawPool()
		{
			ID = ProtocolID.C2M_ResetDrawPool;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cType);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cType = Unpacker.Get_byte();
		}
	}

	public class M2C_DrawCard : ProtocolBase
	{
		public byte		cResult;
		public DB_HERO_DATA[] dbHeroData = new DB_HERO_DATA[0];
		public uint[] LogHeros = new uint[0];
		public uint[] uHeroPicIDs = new uint[0];
		public DB_DRAWCARD_LIMIT_DATA dbDrawcardLimit = new DB_DRAWCARD_LIMIT_DATA();
		public bool		IsGiveGift;
		public uint		GiveItemID;

		public M2C_DrawCard()
		{
			ID = ProtocolID.M2C_DrawCard;
		}

		/// <summary>
		/// Implicit numbering gives SUCCESS 0, NOT_ENOUGH 1, NOEMPTYSEAT 2, TODAYLIMIT 3,
		/// NOTENOUGH_FREE_POINT 4, DRAWITEM_LIMIT 5, SEAT_NO_EMPTY 6, LIMITED_CANT_DRAW 7 and
		/// CANTDRAW 8; inserting a member shifts every later value on the wire.
		/// </summary>
		public enum RESULT : byte { SUCCESS = 0, NOT_ENOUGH, NOEMPTYSEAT, TODAYLIMIT, NOTENOUGH_FREE_POINT, DRAWITEM_LIMIT, SEAT_NO_EMPTY, LIMITED_CANT_DRAW, CANTDRAW }

		/// <summary>
		/// Typed view over cResult. Reading casts the stored byte, so a cResult of 3 gives
		/// TODAYLIMIT, and a byte with no named member, such as 20, still converts without error.
		/// Setting stores the enum's byte value.
		/// </summary>
		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Wire order is result, hero records, two uint32 lists, limit record, gift flag, then
			// the gift item ID; UnpackMembers follows it field for field.
			packer.Pack_byte(cResult);
			packer.PackArray(dbHeroData);
			packer.PackArray(LogHeros);
			packer.PackArray(uHeroPicIDs);
			packer.PackProtocolBase(dbDrawcardLimit);
			// The gift flag and GiveItemID follow the limit record, and the ID is packed whether
			// or not the flag is set.
			packer.Pack_boolean(IsGiveGift);
			packer.Pack_uint32(GiveItemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			dbHeroData = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			LogHeros = Unpacker.GetArray_uint32();
			uHeroPicIDs = Unpacker.GetArray_uint32();
			dbDrawcardLimit = Unpacker.GetProtocolBase<DB_DRAWCARD_LIMIT_DATA>();
			IsGiveGift = Unpacker.Get_boolean();
			GiveItemID = Unpacker.Get_uint32();
		}
	}

	public class M2C_DrawItem : ProtocolBase
	{
		/// <summary>
		/// Unlike M2C_DrawCard there is no result byte, so the item records are the first field
		/// after the base members.
		/// </summary>
		public DB_ITEM_DATA[] dbItemData = new DB_ITEM_DATA[0];
		public uint[] getItemList = new uint[0];
		public DB_DRAWCARD_LIMIT_DATA dbDrawcardLimit = new DB_DRAWCARD_LIMIT_DATA();
		public bool		IsGiveGift;
		public uint		GiveItemID;

		public M2C_DrawItem()
		{
			ID = ProtocolID.M2C_DrawItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(dbItemData);
			packer.PackArray(getItemList);
			packer.PackProtocolBase(dbDrawcardLimit);
			packer.Pack_boolean(IsGiveGift);
			packer.Pack_uint32(GiveItemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			dbItemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			getItemList = Unpacker.GetArray_uint32();
			dbDrawcardLimit = Unpacker.GetProtocolBase<DB_DRAWCARD_LIMIT_DATA>();
			IsGiveGift = Unpacker.Get_boolean();
			GiveItemID = Unpacker.Get_uint32();
		}
	}

	public class M2C_GetDrawcardSchedule : ProtocolBase
	{
		/// <summary>
		/// Each element is a full DRAWCARD_DATA_EX bundle, so one reply can describe several
		/// schedules at once.
		/// </summary>
		public DRAWCARD_DATA_EX[] drawcardDatas = new DRAWCARD_DATA_EX[0];

		public M2C_GetDrawcardSchedule()
		{
			ID = ProtocolID.M2C_GetDrawcardSchedule;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(drawcardDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			drawcardDatas = Unpacker.GetArray_ProtocolBase<DRAWCARD_DATA_EX>();
		}
	}

	public class M2C_GetDrawItemList : ProtocolBase
	{
		/// <summary>
		/// The type byte comes first, then the item ID list and the int list, each packed with its
		/// own length.
		/// </summary>
		public byte		cDrawItemType;
		public uint[] uDrawItemList = new uint[0];
		public int[] nProbs = new int[0];

		public M2C_GetDrawItemList()
		{
			ID = ProtocolID.M2C_GetDrawItemList;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cDrawItemType);
			packer.PackArray(uDrawItemList);
			packer.PackArray(nProbs);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cDrawItemType = Unpacker.Get_byte();
			uDrawItemList = Unpacker.GetArray_uint32();
			nProbs = Unpacker.GetArray_int32();
		}
	}

	public class M2C_DrawCardTimesData : ProtocolBase
	{
		/// <summary>
		/// Empty by default, so an unfilled message packs a zero-length list of
		/// DB_DRAWCARD_TIMES_DATA records.
		/// </summary>
		public DB_DRAWCARD_TIMES_DATA[] DrawCardTimes = new DB_DRAWCARD_TIMES_DATA[0];

		public M2C_DrawCardTimesData()
		{
			ID = ProtocolID.M2C_DrawCardTimesData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(DrawCardTimes);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			DrawCardTimes = Unpacker.GetArray_ProtocolBase<DB_DRAWCARD_TIMES_DATA>();
		}
	}
}
