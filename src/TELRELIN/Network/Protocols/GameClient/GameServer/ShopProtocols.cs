/*
 * Carries the shop traffic: product lists, purchase requests, a pair of long flag values, and a
 * story purchase whose reply nests challenge and points records. DB_SHOP_ITEM_DATA and
 * DB_SHOP_FLAG_DATA are records that travel inside other messages through PackArray or
 * PackProtocolBase. They also have a comma-separated hex text form with a matching parser. Every
 * message writes its fields after the base members and reads them back in the same order, so a
 * field added on one side must be added at the same place on the other. A request C2M_X posted
 * through NetworkTask.PostPacket with a callback is answered by M2C_X.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Shop product record. PackMembers, UnpackMembers, DefaultToString and DefaultParse all walk
	/// the same nine fields in the same order, and that shared order is the format in both binary
	/// and text.
	/// </summary>
	public class DB_SHOP_ITEM_DATA : ProtocolBase
	{
		public uint		uShopProductID;
		public byte		cShopProductType;
		public string		pShopProductName = string.Empty;
		public string		pShopProductContent = string.Empty;
		public uint		uShopItemID;
		public uint		uShopProductPrice;
		public uint		uShopProductCoinItem;
		public uint		uShopProductLimit;
		public uint		uBuyNum;

		public DB_SHOP_ITEM_DATA()
		{
			ID = ProtocolID.DB_SHOP_ITEM_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uShopProductID);
			packer.Pack_byte(cShopProductType);
			packer.Pack_string(pShopProductName);
			packer.Pack_string(pShopProductContent);
			packer.Pack_uint32(uShopItemID);
			packer.Pack_uint32(uShopProductPrice);
			packer.Pack_uint32(uShopProductCoinItem);
			packer.Pack_uint32(uShopProductLimit);
			packer.Pack_uint32(uBuyNum);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uShopProductID = Unpacker.Get_uint32();
			cShopProductType = Unpacker.Get_byte();
			pShopProductName = Unpacker.Get_string();
			pShopProductContent = Unpacker.Get_string();
			uShopItemID = Unpacker.Get_uint32();
			uShopProductPrice = Unpacker.Get_uint32();
			uShopProductCoinItem = Unpacker.Get_uint32();
			uShopProductLimit = Unpacker.Get_uint32();
			uBuyNum = Unpacker.Get_uint32();
		}

		/// <summary>
		/// Numbers are written in lowercase hex, each followed by a comma: a price of 1000 becomes
		/// "3e8," and a type byte of 10 becomes "a,". The two strings go through ValueToString.
		/// When the base text is empty the result starts with "{},".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += uShopProductID.ToString("x") + ",";
			p += cShopProductType.ToString("x") + ",";
			p += ValueToString(pShopProductName) + ",";
			p += ValueToString(pShopProductContent) + ",";
			p += uShopItemID.ToString("x") + ",";
			p += uShopProductPrice.ToString("x") + ",";
			p += uShopProductCoinItem.ToString("x") + ",";
			p += uShopProductLimit.ToString("x") + ",";
			p += uBuyNum.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// Empty input returns true and leaves every field untouched. A leading brace means a base
		/// part: the brace is stripped, the base parses, and p is cut after the first "}," so the
		/// field parsers begin at uShopProductID. Fields are read in DefaultToString order. The
		/// first failure returns false, and any fields already assigned keep their new values.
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
			if (!ParseUInt(ref p, ref uShopProductID)) return false;
			if (!ParseByte(ref p, ref cShopProductType)) return false;
			if (!ParseString(ref p, ref pShopProductName)) return false;
			if (!ParseString(ref p, ref pShopProductContent)) return false;
			if (!ParseUInt(ref p, ref uShopItemID)) return false;
			if (!ParseUInt(ref p, ref uShopProductPrice)) return false;
			if (!ParseUInt(ref p, ref uShopProductCoinItem)) return false;
			if (!ParseUInt(ref p, ref uShopProductLimit)) return false;
			if (!ParseUInt(ref p, ref uBuyNum)) return false;
			return true;
		}
	}

	/// <summary>
	/// Two 64-bit values sent together; M2C_GetShopFlag and M2C_CheckDropRate each nest one of
	/// these records.
	/// </summary>
	public class DB_SHOP_FLAG_DATA : ProtocolBase
	{
		public long		lGetFlag;
		public long		lCloseTime;

		public DB_SHOP_FLAG_DATA()
		{
			ID = ProtocolID.DB_SHOP_FLAG_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lGetFlag);
			packer.Pack_int64(lCloseTime);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lGetFlag = Unpacker.Get_int64();
			lCloseTime = Unpacker.Get_int64();
		}

		/// <summary>
		/// Negative longs print their two's-complement bits in hex, so -1 becomes
		/// "ffffffffffffffff,".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += lGetFlag.ToString("x") + ",";
			p += lCloseTime.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// Same parse shape as the product record, ending with the two longs in the order they were
		/// written.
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
			if (!ParseLong(ref p, ref lGetFlag)) return false;
			if (!ParseLong(ref p, ref lCloseTime)) return false;
			return true;
		}
	}

	/// <summary>
	/// Wire order is currency byte, shop ID, then count.
	/// </summary>
	public class C2M_BuyShopItem : ProtocolBase
	{
		public byte		cCurrency;
		public uint		uShopID;
		public uint		uCount;

		public C2M_BuyShopItem()
		{
			ID = ProtocolID.C2M_BuyShopItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cCurrency);
			packer.Pack_uint32(uShopID);
			packer.Pack_uint32(uCount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cCurrency = Unpacker.Get_byte();
			uShopID = Unpacker.Get_uint32();
			uCount = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Purchase reply with no fields of its own. It carries only its ID and base members, so a
	/// PostPacket callback learns only that the reply arrived.
	/// </summary>
	public class M2C_BuyShopItem : ProtocolBase
	{
		public M2C_BuyShopItem()
		{
			ID = ProtocolID.M2C_BuyShopItem;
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

	public class C2M_GetShopProduct : ProtocolBase
	{
		public byte		ProductType;

		public C2M_GetShopProduct()
		{
			ID = ProtocolID.C2M_GetShopProduct;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(ProductType);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			ProductType = Unpacker.Get_byte();
		}
	}

	/// <summary>
	/// The reply echoes ProductType and then always packs all nine product lists, empty or not. The
	/// order point, charm, pvp, random, pve, special, recycling, casino, coinitem is part of the
	/// wire format.
	/// </summary>
	public class M2C_GetShopProduct : ProtocolBase
	{
		public byte		ProductType;
		/// <summary>
		/// Each list starts as an empty array, so a reply with only some lists filled still has a
		/// non-null array for each one to pack.
		/// </summary>
		public DB_SHOP_ITEM_DATA[] pointProducts = new DB_SHOP_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] charmProducts = new DB_SHOP_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] pvpProducts = new DB_SHOP_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] randomProducts = new DB_SHOP_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] pveProducts = new DB_SHOP_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] specialProducts = new DB_SHOP_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] recyclingProducts = new DB_SHOP_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] casinoProducts = new DB_SHOP_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] coinitemProducts = new DB_SHOP_ITEM_DATA[0];

		public M2C_GetShopProduct()
		{
			ID = ProtocolID.M2C_GetShopProduct;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(ProductType);
			packer.PackArray(pointProducts);
			packer.PackArray(charmProducts);
			packer.PackArray(pvpProducts);
			packer.PackArray(randomProducts);
			packer.PackArray(pveProducts);
			packer.PackArray(specialProducts);
			packer.PackArray(recyclingProducts);
			packer.PackArray(casinoProducts);
			packer.PackArray(coinitemProducts);
		}

		/// <summary>
		/// Each list is replaced by a new array from the unpacker; the empty arrays set at
		/// construction are dropped.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			ProductType = Unpacker.Get_byte();
			pointProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			charmProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			pvpProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			randomProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			pveProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			specialProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			recyclingProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			casinoProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			coinitemProducts = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
		}
	}

	public class M2C_GetShopFlag : ProtocolBase
	{
		/// <summary>
		/// Unpacking assigns the record returned by the unpacker, so a reference taken before
		/// unpacking still points at the old object.
		/// </summary>
		public DB_SHOP_FLAG_DATA DbShopFlag = new DB_SHOP_FLAG_DATA();

		public M2C_GetShopFlag()
		{
			ID = ProtocolID.M2C_GetShopFlag;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(DbShopFlag);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			DbShopFlag = Unpacker.GetProtocolBase<DB_SHOP_FLAG_DATA>();
		}
	}

	public class M2C_CheckDropRate : ProtocolBase
	{
		public byte		cResult;
		public DB_SHOP_FLAG_DATA aDBShopFlag = new DB_SHOP_FLAG_DATA();

		public M2C_CheckDropRate()
		{
			ID = ProtocolID.M2C_CheckDropRate;
		}

		/// <summary>
		/// The result byte goes before the nested flag record, and UnpackMembers reads them in that
		/// order.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aDBShopFlag);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aDBShopFlag = Unpacker.GetProtocolBase<DB_SHOP_FLAG_DATA>();
		}
	}

	/// <summary>
	/// Request carrying only a map ID; by PostPacket's naming rule its reply is M2C_BuyStoryB.
	/// </summary>
	public class C2M_BuyStoryB : ProtocolBase
	{
		public uint		uSpMapID;

		public C2M_BuyStoryB()
		{
			ID = ProtocolID.C2M_BuyStoryB;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uSpMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uSpMapID = Unpacker.Get_uint32();
		}
	}

	public class M2C_BuyStoryB : ProtocolBase
	{
		public byte		cResult;
		public DB_CHALLENGE_DATA aChallengeData = new DB_CHALLENGE_DATA();
		public M2C_PointsData cPointsData = new M2C_PointsData();

		public M2C_BuyStoryB()
		{
			ID = ProtocolID.M2C_BuyStoryB;
		}

		/// <summary>
		/// Wire order is the result byte, the challenge record, then the points record. Both nested
		/// records are read back as the same types in the same order.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aChallengeData);
			packer.PackProtocolBase(cPointsData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aChallengeData = Unpacker.GetProtocolBase<DB_CHALLENGE_DATA>();
			cPointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
		}
	}
}
