/*
 * Defines daily-gift messages. DB_DAILYGIFT_DATA holds a 64-bit time and three counters, and
 * DB_DAILYGIFT_SCHEDULE holds a type and three uint32 IDs; both have binary and text forms. The
 * C2M_ and M2C_ classes carry these records: M2C_GetDailyGift and M2C_GetPreviousDailyGift embed
 * DB_DAILYGIFT_DATA, and the refresh and previous-gift replies embed a PlayerDBData snapshot.
 * PackMembers and UnpackMembers must list fields in the same order.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class DB_DAILYGIFT_DATA : ProtocolBase
	{
		public long lDailyGiftTime;
		public int iDailyGiftCount;
		public int iNewHandDailyGiftCount;
		public int iSpecialDailyGiftCount;

		public DB_DAILYGIFT_DATA()
		{
			ID = ProtocolID.DB_DAILYGIFT_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Field order is the int64 time first, then the three int32 counters; UnpackMembers
			// and DefaultParse read them in this same order.
			packer.Pack_int64(lDailyGiftTime);
			packer.Pack_int32(iDailyGiftCount);
			packer.Pack_int32(iNewHandDailyGiftCount);
			packer.Pack_int32(iSpecialDailyGiftCount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lDailyGiftTime = Unpacker.Get_int64();
			iDailyGiftCount = Unpacker.Get_int32();
			iNewHandDailyGiftCount = Unpacker.Get_int32();
			iSpecialDailyGiftCount = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// The time is written as 64-bit hex, so a value of 4096 becomes "1000".
			p += lDailyGiftTime.ToString("x") + ",";
			p += iDailyGiftCount.ToString("x") + ",";
			p += iNewHandDailyGiftCount.ToString("x") + ",";
			p += iSpecialDailyGiftCount.ToString("x") + ",";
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
			// ParseLong handles the 64-bit time before the three ParseInt calls; a failure at any
			// step returns false with the earlier fields already set.
			if (!ParseLong(ref p, ref lDailyGiftTime)) return false;
			if (!ParseInt(ref p, ref iDailyGiftCount)) return false;
			if (!ParseInt(ref p, ref iNewHandDailyGiftCount)) return false;
			if (!ParseInt(ref p, ref iSpecialDailyGiftCount)) return false;
			return true;
		}
	}

	public class DB_DAILYGIFT_SCHEDULE : ProtocolBase
	{
		public int iType;
		public uint uHeroPicID;
		public uint uBannerID;
		public uint uSpecialItemID;

		public DB_DAILYGIFT_SCHEDULE()
		{
			ID = ProtocolID.DB_DAILYGIFT_SCHEDULE;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(iType);
			packer.Pack_uint32(uHeroPicID);
			packer.Pack_uint32(uBannerID);
			packer.Pack_uint32(uSpecialItemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iType = Unpacker.Get_int32();
			uHeroPicID = Unpacker.Get_uint32();
			uBannerID = Unpacker.Get_uint32();
			uSpecialItemID = Unpacker.Get_uint32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// iType is signed, so a negative type prints in two's-complement hex (-2 becomes
			// "fffffffe"); the three IDs are unsigned and print as plain hex.
			p += iType.ToString("x") + ",";
			p += uHeroPicID.ToString("x") + ",";
			p += uBannerID.ToString("x") + ",";
			p += uSpecialItemID.ToString("x") + ",";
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
			if (!ParseInt(ref p, ref iType)) return false;
			if (!ParseUInt(ref p, ref uHeroPicID)) return false;
			if (!ParseUInt(ref p, ref uBannerID)) return false;
			if (!ParseUInt(ref p, ref uSpecialItemID)) return false;
			return true;
		}
	}

	public class M2C_GetDailyGift : ProtocolBase
	{
		public DB_DAILYGIFT_DATA		aDailyGiftData = new DB_DAILYGIFT_DATA();

		public M2C_GetDailyGift()
		{
			ID = ProtocolID.M2C_GetDailyGift;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(aDailyGiftData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aDailyGiftData = Unpacker.GetProtocolBase<DB_DAILYGIFT_DATA>();
		}
	}

	public class C2M_RefreshDailyGift : ProtocolBase
	{
		public C2M_RefreshDailyGift()
		{
			ID = ProtocolID.C2M_RefreshDailyGift;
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

	public class M2C_RefreshDailyGift : ProtocolBase
	{
		/// <summary>
		/// Default instance, so the reply packs a full nested PlayerDBData even if the sender never
		/// assigns one.
		/// </summary>
		public PlayerDBData selfData = new PlayerDBData();

		public M2C_RefreshDailyGift()
		{
			ID = ProtocolID.M2C_RefreshDailyGift;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(selfData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			selfData = Unpacker.GetProtocolBase<PlayerDBData>();
		}
	}

	public class C2M_GetPreviousDailyGift : ProtocolBase
	{
		/// <summary>
		/// Unsigned ID followed by a signed count, both written as fixed 32-bit values.
		/// </summary>
		public uint uDailyGiftSPID;
		public int iTimes;

		public C2M_GetPreviousDailyGift()
		{
			ID = ProtocolID.C2M_GetPreviousDailyGift;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uDailyGiftSPID);
			packer.Pack_int32(iTimes);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uDailyGiftSPID = Unpacker.Get_uint32();
			iTimes = Unpacker.Get_int32();
		}
	}

	public class M2C_GetPreviousDailyGift : ProtocolBase
	{
		public byte cResult;
		/// <summary>
		/// Initialised to an empty string, so a freshly built message has a non-null string to
		/// pack.
		/// </summary>
		public string pComment = string.Empty;
		public PlayerDBData selfData = new PlayerDBData();
		public DB_ITEM_DATA[] allItem = new DB_ITEM_DATA[0];
		public DB_DAILYGIFT_DATA aDailyGiftData = new DB_DAILYGIFT_DATA();

		public M2C_GetPreviousDailyGift()
		{
			ID = ProtocolID.M2C_GetPreviousDailyGift;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Wire order is result byte, comment string, player snapshot, item array, then the
			// gift record; UnpackMembers reads the same sequence.
			packer.Pack_byte(cResult);
			packer.Pack_string(pComment);
			packer.PackProtocolBase(selfData);
			packer.PackArray(allItem);
			packer.PackProtocolBase(aDailyGiftData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			pComment = Unpacker.Get_string();
			selfData = Unpacker.GetProtocolBase<PlayerDBData>();
			allItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			aDailyGiftData = Unpacker.GetProtocolBase<DB_DAILYGIFT_DATA>();
		}
	}
}
