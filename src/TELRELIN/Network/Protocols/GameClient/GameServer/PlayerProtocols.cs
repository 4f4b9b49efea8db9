/*
 * Declares the player-state records and the messages built around them. PlayerDBData is the full
 * player record, and M2C_AccResData and M2C_PointsData are smaller resource snapshots that other
 * replies embed. Request and reply pairs cover renaming, messages, share gifts, link boxes and
 * server settings. Each class stamps its ProtocolID in the constructor and moves its fields
 * through BinaryPacker and BinaryUnpacker after the base class's data, unpacking in exactly the
 * packing order. Several DB_ records also override DefaultToString and DefaultParse to give a
 * comma-separated text form with hex numbers. M2C_LoadMainWndData bundles most stored lists into
 * one message and is itself nested whole inside M2C_CreateRole.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Sixteen fields kept in one order across PackMembers, UnpackMembers, DefaultToString and
	/// DefaultParse. A new field has to go in at the same position in all four, or the binary and
	/// text forms drift apart.
	/// </summary>
	public class PlayerDBData : ProtocolBase
	{
		public long login_id;
		public string pName = string.Empty;
		public int nLevel;
		/// <summary>
		/// 64-bit; DefaultToString writes it in hex and DefaultParse reads it with ParseLong.
		/// </summary>
		public long lFlag;
		public int nMoney;
		public int nPoints;
		public int nFreePoints;
		public int nAccPoints;
		public int nLink;
		public int nCharms;
		public int nCasinoCoin;
		public int nMeltingPotExp;
		public int nRecyclingPoint;
		public long lDailyGiftTime;
		/// <summary>
		/// A byte, so the count ranges from 0 to 255. It is written with Pack_byte and parsed back
		/// with ParseByte.
		/// </summary>
		public byte cDailyGiftCount;
		public int nInteractive;

		public PlayerDBData()
		{
			ID = ProtocolID.PlayerDBData;
		}

		/// <summary>
		/// The explicit values are not contiguous: 16, 22 and 25, then 27 through 35 one apart.
		/// </summary>
		public enum NEW_HAND_FLAG
		{
			NEW_HAND_16 = 16,
			Smith = 22,
			HERO_EXCHANGE_FUSION = 25,
			NEWHAND_27_FLAG = 27,
			_TUTORIAL_END = 28,
			_Lv2_INTRO = 29,
			_Lv5_INTRO = 30,
			_Lv10_INTRO = 31,
			_Lv20_INTRO = 32,
			_Lv30_INTRO = 33,
			_Lv40_INTRO = 34,
			_Lv50_INTRO = 35,
			/// <summary>
			/// The last five have no values of their own and continue from 35: INITED_DRAWCARD is
			/// 36, INITED_MAINFB 37, NHF_POEL1_NEW_HAND 38, STEP_CHALLENGER 39 and
			/// DAY_FIRST_ENTER_EXCHANGE 40. Inserting a member above them would renumber them.
			/// </summary>
			INITED_DRAWCARD,
			INITED_MAINFB,
			NHF_POEL1_NEW_HAND,
			STEP_CHALLENGER,
			DAY_FIRST_ENTER_EXCHANGE
		}

		/// <summary>
		/// Writes the base data, then the sixteen fields. When editing, watch the two 64-bit values
		/// (lFlag and lDailyGiftTime) and the byte cDailyGiftCount: UnpackMembers must use the
		/// matching Get_ call at the same step.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_string(pName);
			packer.Pack_int32(nLevel);
			packer.Pack_int64(lFlag);
			packer.Pack_int32(nMoney);
			packer.Pack_int32(nPoints);
			packer.Pack_int32(nFreePoints);
			packer.Pack_int32(nAccPoints);
			packer.Pack_int32(nLink);
			packer.Pack_int32(nCharms);
			packer.Pack_int32(nCasinoCoin);
			packer.Pack_int32(nMeltingPotExp);
			packer.Pack_int32(nRecyclingPoint);
			packer.Pack_int64(lDailyGiftTime);
			packer.Pack_byte(cDailyGiftCount);
			packer.Pack_int32(nInteractive);
		}

		/// <summary>
		/// Reads the fields back in packing order, each Get_ call typed to match its Pack_
		/// counterpart.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			pName = Unpacker.Get_string();
			nLevel = Unpacker.Get_int32();
			lFlag = Unpacker.Get_int64();
			nMoney = Unpacker.Get_int32();
			nPoints = Unpacker.Get_int32();
			nFreePoints = Unpacker.Get_int32();
			nAccPoints = Unpacker.Get_int32();
			nLink = Unpacker.Get_int32();
			nCharms = Unpacker.Get_int32();
			nCasinoCoin = Unpacker.Get_int32();
			nMeltingPotExp = Unpacker.Get_int32();
			nRecyclingPoint = Unpacker.Get_int32();
			lDailyGiftTime = Unpacker.Get_int64();
			cDailyGiftCount = Unpacker.Get_byte();
			nInteractive = Unpacker.Get_int32();
		}

		/// <summary>
		/// Builds "{base}," (or "{}," when the base text is empty), then writes every numeric field
		/// as lowercase hex with a trailing comma. nLevel 10 gives "a,", cDailyGiftCount 200 gives
		/// "c8,", and nMoney -1 gives "ffffffff," because ToString("x") prints an int's
		/// two's-complement bits. A long such as lFlag at -1 gives sixteen f digits.
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += login_id.ToString("x") + ",";
			// The name is the only field not written as hex; ValueToString produces its text and
			// ParseString reads it back.
			p += ValueToString(pName) + ",";
			p += nLevel.ToString("x") + ",";
			p += lFlag.ToString("x") + ",";
			p += nMoney.ToString("x") + ",";
			p += nPoints.ToString("x") + ",";
			p += nFreePoints.ToString("x") + ",";
			p += nAccPoints.ToString("x") + ",";
			p += nLink.ToString("x") + ",";
			p += nCharms.ToString("x") + ",";
			p += nCasinoCoin.ToString("x") + ",";
			p += nMeltingPotExp.ToString("x") + ",";
			p += nRecyclingPoint.ToString("x") + ",";
			p += lDailyGiftTime.ToString("x") + ",";
			p += cDailyGiftCount.ToString("x") + ",";
			p += nInteractive.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// Consumes the text produced by DefaultToString from the front of p. Since p is passed by
		/// ref, the remainder after this record is left for the caller.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			// Empty input counts as success and leaves every field untouched. The check also keeps
			// p[0] from being read on an empty string.
			if (p == string.Empty) return true;
			// Only text that starts with a brace has a base section to parse; otherwise reading
			// begins straight at login_id.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// Skips through the first "}," left after the base parse. Without one, p stays as
				// the base parse left it.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// Each parser is typed like its field (ParseLong, ParseString, ParseInt, ParseByte).
			// The first failure returns false: fields already parsed keep what their parsers
			// stored, and later fields are not touched.
			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseString(ref p, ref pName)) return false;
			if (!ParseInt(ref p, ref nLevel)) return false;
			if (!ParseLong(ref p, ref lFlag)) return false;
			if (!ParseInt(ref p, ref nMoney)) return false;
			if (!ParseInt(ref p, ref nPoints)) return false;
			if (!ParseInt(ref p, ref nFreePoints)) return false;
			if (!ParseInt(ref p, ref nAccPoints)) return false;
			if (!ParseInt(ref p, ref nLink)) return false;
			if (!ParseInt(ref p, ref nCharms)) return false;
			if (!ParseInt(ref p, ref nCasinoCoin)) return false;
			if (!ParseInt(ref p, ref nMeltingPotExp)) return false;
			if (!ParseInt(ref p, ref nRecyclingPoint)) return false;
			if (!ParseLong(ref p, ref lDailyGiftTime)) return false;
			if (!ParseByte(ref p, ref cDailyGiftCount)) return false;
			if (!ParseInt(ref p, ref nInteractive)) return false;
			return true;
		}
	}

	/// <summary>
	/// Adds nothing to PlayerDBData. It inherits all sixteen fields and the four serialization
	/// methods, and differs only in its ID.
	/// </summary>
	public class M2C_SelfData : PlayerDBData
	{
		public M2C_SelfData()
		{
			// PlayerDBData's constructor runs first and sets its own ID. This line then overwrites
			// it, so the message carries ProtocolID.M2C_SelfData.
			ID = ProtocolID.M2C_SelfData;
		}
	}

	/// <summary>
	/// Three signed ints packed in declaration order: nPoints, nFreePoints, then nVIPLevel.
	/// </summary>
	public class M2C_PointsData : ProtocolBase
	{
		public int		nPoints;
		public int		nFreePoints;
		public int		nVIPLevel;

		public M2C_PointsData()
		{
			ID = ProtocolID.M2C_PointsData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nPoints);
			packer.Pack_int32(nFreePoints);
			packer.Pack_int32(nVIPLevel);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nPoints = Unpacker.Get_int32();
			nFreePoints = Unpacker.Get_int32();
			nVIPLevel = Unpacker.Get_int32();
		}
	}

	/// <summary>
	/// Fourteen fields: twelve signed 32-bit and two 64-bit (lAPTime and lServerTime). It shares
	/// names such as nLevel, nMoney and nCharms with PlayerDBData but is a separate class with its
	/// own layout, so changing one does not change the other.
	/// </summary>
	public class M2C_AccResData : ProtocolBase
	{
		public int		nLevel;
		public int		nMoney;
		public int		nLink;
		public int		nCharms;
		public int		nCasinoCoin;
		public int		nMeltingPotExp;
		public int		nMaxMeltingPotExp;
		public int		nRecyclingPoint;
		public int		nAP;
		public int		nAPLimit;
		/// <summary>
		/// One of the two 64-bit values, sitting between nAPLimit and nHeroPlusLimit. It must stay
		/// Pack_int64 and Get_int64 at that step.
		/// </summary>
		public long		lAPTime;
		public int		nHeroPlusLimit;
		public int		nItemPlusLimit;
		/// <summary>
		/// lServerTime is the final value in the layout.
		/// </summary>
		public long		lServerTime;

		public M2C_AccResData()
		{
			ID = ProtocolID.M2C_AccResData;
		}

		/// <summary>
		/// Writes the base data, then the fourteen values in declaration order; UnpackMembers
		/// repeats the same fourteen steps.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nLevel);
			packer.Pack_int32(nMoney);
			packer.Pack_int32(nLink);
			packer.Pack_int32(nCharms);
			packer.Pack_int32(nCasinoCoin);
			packer.Pack_int32(nMeltingPotExp);
			packer.Pack_int32(nMaxMeltingPotExp);
			packer.Pack_int32(nRecyclingPoint);
			packer.Pack_int32(nAP);
			packer.Pack_int32(nAPLimit);
			packer.Pack_int64(lAPTime);
			packer.Pack_int32(nHeroPlusLimit);
			packer.Pack_int32(nItemPlusLimit);
			packer.Pack_int64(lServerTime);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nLevel = Unpacker.Get_int32();
			nMoney = Unpacker.Get_int32();
			nLink = Unpacker.Get_int32();
			nCharms = Unpacker.Get_int32();
			nCasinoCoin = Unpacker.Get_int32();
			nMeltingPotExp = Unpacker.Get_int32();
			nMaxMeltingPotExp = Unpacker.Get_int32();
			nRecyclingPoint = Unpacker.Get_int32();
			nAP = Unpacker.Get_int32();
			nAPLimit = Unpacker.Get_int32();
			lAPTime = Unpacker.Get_int64();
			nHeroPlusLimit = Unpacker.Get_int32();
			nItemPlusLimit = Unpacker.Get_int32();
			lServerTime = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// One string, pMessage.
	/// </summary>
	public class C2M_ChangeMessage : ProtocolBase
	{
		public string pMessage = string.Empty;

		public C2M_ChangeMessage()
		{
			ID = ProtocolID.C2M_ChangeMessage;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pMessage);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pMessage = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// The reply carries a whole PlayerDBData record, nested with PackProtocolBase and rebuilt by
	/// GetProtocolBase.
	/// </summary>
	public class M2C_ChangeMessage : ProtocolBase
	{
		public PlayerDBData SelfData = new PlayerDBData();

		public M2C_ChangeMessage()
		{
			ID = ProtocolID.M2C_ChangeMessage;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(SelfData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			SelfData = Unpacker.GetProtocolBase<PlayerDBData>();
		}
	}

	/// <summary>
	/// No fields; the ID alone identifies the request.
	/// </summary>
	public class C2M_RandomName : ProtocolBase
	{
		public C2M_RandomName()
		{
			ID = ProtocolID.C2M_RandomName;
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
	/// Reply with a single name string.
	/// </summary>
	public class M2C_RandomName : ProtocolBase
	{
		public string pName = string.Empty;

		public M2C_RandomName()
		{
			ID = ProtocolID.M2C_RandomName;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pName);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pName = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// One string, new_name.
	/// </summary>
	public class C2M_Rename : ProtocolBase
	{
		public string new_name = string.Empty;

		public C2M_Rename()
		{
			ID = ProtocolID.C2M_Rename;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(new_name);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			new_name = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// A result byte first, then the new_name string.
	/// </summary>
	public class M2C_Rename : ProtocolBase
	{
		public byte result;
		public string new_name = string.Empty;

		public M2C_Rename()
		{
			ID = ProtocolID.M2C_Rename;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.Pack_string(new_name);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			new_name = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// A single 64-bit value named add.
	/// </summary>
	public class C2M_ModifyFlag : ProtocolBase
	{
		public long add;

		public C2M_ModifyFlag()
		{
			ID = ProtocolID.C2M_ModifyFlag;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(add);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			add = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// No fields of its own.
	/// </summary>
	public class M2C_SaveBirthDayTicks : ProtocolBase
	{
		public M2C_SaveBirthDayTicks()
		{
			ID = ProtocolID.M2C_SaveBirthDayTicks;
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
	/// A 64-bit lHeroUniqID followed by an unsigned uSpecialNameID.
	/// </summary>
	public class C2M_ChangeSpecialName : ProtocolBase
	{
		public long		lHeroUniqID;
		public uint		uSpecialNameID;

		public C2M_ChangeSpecialName()
		{
			ID = ProtocolID.C2M_ChangeSpecialName;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lHeroUniqID);
			packer.Pack_uint32(uSpecialNameID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lHeroUniqID = Unpacker.Get_int64();
			uSpecialNameID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// A result byte followed by one nested DB_HERO_DATA record.
	/// </summary>
	public class M2C_ChangeSpecialName : ProtocolBase
	{
		public byte result;
		public DB_HERO_DATA heroData = new DB_HERO_DATA();

		public M2C_ChangeSpecialName()
		{
			ID = ProtocolID.M2C_ChangeSpecialName;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(heroData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			heroData = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}

	/// <summary>
	/// Inherits whatever fields and packing C2M_HeroRequest defines and replaces only the ID.
	/// </summary>
	public class C2M_UpdataLevelUp : C2M_HeroRequest
	{
		public C2M_UpdataLevelUp()
		{
			// Runs after the C2M_HeroRequest constructor, so this value overrides any ID that
			// constructor set.
			ID = ProtocolID.C2M_UpdataLevelUp;
		}
	}

	/// <summary>
	/// A result byte, an M2C_AccResData record and a DB_HERO_DATA record, in that order.
	/// </summary>
	public class M2C_UpdataLevelUp : ProtocolBase
	{
		public byte cResultType;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_HERO_DATA HeroData = new DB_HERO_DATA();

		public M2C_UpdataLevelUp()
		{
			ID = ProtocolID.M2C_UpdataLevelUp;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResultType);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(HeroData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResultType = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>();
		}
	}

	/// <summary>
	/// One unsigned map ID, with both a binary and a text form.
	/// </summary>
	public class DB_MAP_DATA : ProtocolBase
	{
		public uint		uMapID;

		public DB_MAP_DATA()
		{
			ID = ProtocolID.DB_MAP_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
		}

		/// <summary>
		/// With an empty base and uMapID 4096, the text is "{},1000,".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += uMapID.ToString("x") + ",";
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
			// Parsed with ParseUInt to match the field's unsigned type.
			if (!ParseUInt(ref p, ref uMapID)) return false;
			return true;
		}
	}

	/// <summary>
	/// No fields of its own: packing passes straight to the base, and the text form is only the
	/// wrapped base text. M2C_LoadMainWndData carries these as its AccChargeDatas array.
	/// </summary>
	public class DB_ACCCHARGE_DATA : ProtocolBase
	{
		public DB_ACCCHARGE_DATA()
		{
			ID = ProtocolID.DB_ACCCHARGE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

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
		/// Uses the same brace-skipping parse as the other DB_ records and returns true without
		/// reading anything else.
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
	/// Same empty shape as DB_ACCCHARGE_DATA; carried as the ShoppingChargeDatas array of
	/// M2C_LoadMainWndData.
	/// </summary>
	public class DB_SHOPPINGCHARGE_DATA : ProtocolBase
	{
		public DB_SHOPPINGCHARGE_DATA()
		{
			ID = ProtocolID.DB_SHOPPINGCHARGE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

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
			return true;
		}
	}

	/// <summary>
	/// No fields of its own; M2C_MapLogin sends an array of these as accChargeGifts.
	/// </summary>
	public class DB_ACCCHARGE_GIFT : ProtocolBase
	{
		public DB_ACCCHARGE_GIFT()
		{
			ID = ProtocolID.DB_ACCCHARGE_GIFT;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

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
			return true;
		}
	}

	/// <summary>
	/// No fields of its own; M2C_MapLogin sends an array of these as accShoppingChargeGifts.
	/// </summary>
	public class DB_SHOPPINGCHARGE_GIFT : ProtocolBase
	{
		public DB_SHOPPINGCHARGE_GIFT()
		{
			ID = ProtocolID.DB_SHOPPINGCHARGE_GIFT;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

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
			return true;
		}
	}

	/// <summary>
	/// No fields of its own. It is sent singly as FBShareDatas in M2C_LoadMainWndData and as
	/// fbShareData in the two share-gift replies.
	/// </summary>
	public class DB_FBSHARE_DATA : ProtocolBase
	{
		public DB_FBSHARE_DATA()
		{
			ID = ProtocolID.DB_FBSHARE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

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
			return true;
		}
	}

	/// <summary>
	/// Nineteen entries: fifteen arrays, two nested records (ShopFlag and FBShareDatas), then a
	/// byte and a string. Record arrays use GetArray_ProtocolBase and the plain number arrays use
	/// GetArray_uint32 or GetArray_int64; the getter has to match the element type PackArray was
	/// given.
	/// </summary>
	public class M2C_LoadMainWndData : ProtocolBase
	{
		public DB_HERO_DATA[] HeroDats = new DB_HERO_DATA[0];
		public DB_EVENTBOOK_DATA[] EventBookDatas = new DB_EVENTBOOK_DATA[0];
		public DB_QUEST_DATA[] QuestDatas = new DB_QUEST_DATA[0];
		/// <summary>
		/// A uint array, like uHeroPicIDs and LogEquips below.
		/// </summary>
		public uint[] LogHeros = new uint[0];
		public DB_HERO_FEELING[] HeroFeelings = new DB_HERO_FEELING[0];
		public uint[] uHeroPicIDs = new uint[0];
		public uint[] LogEquips = new uint[0];
		/// <summary>
		/// Each DB_MAP_DATA element holds one unsigned map ID.
		/// </summary>
		public DB_MAP_DATA[] MapDatas = new DB_MAP_DATA[0];
		public DB_ITEM_DATA[] ItemDatas = new DB_ITEM_DATA[0];
		public DB_SHOP_ITEM_DATA[] ShopDatas = new DB_SHOP_ITEM_DATA[0];
		public DB_ADVANTURE_DATA[] AdvantureDatas = new DB_ADVANTURE_DATA[0];
		public DB_ACHIEVEMENT_DATA[] AchievementDatas = new DB_ACHIEVEMENT_DATA[0];
		/// <summary>
		/// Party is the only long array here and is read with GetArray_int64.
		/// </summary>
		public long[] Party = new long[0];
		public DB_ACCCHARGE_DATA[] AccChargeDatas = new DB_ACCCHARGE_DATA[0];
		public DB_SHOPPINGCHARGE_DATA[] ShoppingChargeDatas = new DB_SHOPPINGCHARGE_DATA[0];
		/// <summary>
		/// ShopFlag and FBShareDatas are single nested records, not arrays, and start as fresh
		/// instances.
		/// </summary>
		public DB_SHOP_FLAG_DATA ShopFlag = new DB_SHOP_FLAG_DATA();
		public DB_FBSHARE_DATA FBShareDatas = new DB_FBSHARE_DATA();
		public byte bNotFinishedBattleType;
		public string sNotFinishedBattle = string.Empty;

		public M2C_LoadMainWndData()
		{
			ID = ProtocolID.M2C_LoadMainWndData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(HeroDats);
			packer.PackArray(EventBookDatas);
			packer.PackArray(QuestDatas);
			packer.PackArray(LogHeros);
			packer.PackArray(HeroFeelings);
			packer.PackArray(uHeroPicIDs);
			packer.PackArray(LogEquips);
			packer.PackArray(MapDatas);
			packer.PackArray(ItemDatas);
			packer.PackArray(ShopDatas);
			packer.PackArray(AdvantureDatas);
			packer.PackArray(AchievementDatas);
			packer.PackArray(Party);
			packer.PackArray(AccChargeDatas);
			packer.PackArray(ShoppingChargeDatas);
			packer.PackProtocolBase(ShopFlag);
			packer.PackProtocolBase(FBShareDatas);
			packer.Pack_byte(bNotFinishedBattleType);
			packer.Pack_string(sNotFinishedBattle);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			HeroDats = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			EventBookDatas = Unpacker.GetArray_ProtocolBase<DB_EVENTBOOK_DATA>();
			QuestDatas = Unpacker.GetArray_ProtocolBase<DB_QUEST_DATA>();
			// The three uint arrays sit at positions four, six and seven, with HeroFeelings
			// between them. Because they share a type, swapping two of these reads still compiles
			// but moves data into the wrong list.
			LogHeros = Unpacker.GetArray_uint32();
			HeroFeelings = Unpacker.GetArray_ProtocolBase<DB_HERO_FEELING>();
			uHeroPicIDs = Unpacker.GetArray_uint32();
			LogEquips = Unpacker.GetArray_uint32();
			MapDatas = Unpacker.GetArray_ProtocolBase<DB_MAP_DATA>();
			ItemDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			ShopDatas = Unpacker.GetArray_ProtocolBase<DB_SHOP_ITEM_DATA>();
			AdvantureDatas = Unpacker.GetArray_ProtocolBase<DB_ADVANTURE_DATA>();
			AchievementDatas = Unpacker.GetArray_ProtocolBase<DB_ACHIEVEMENT_DATA>();
			Party = Unpacker.GetArray_int64();
			AccChargeDatas = Unpacker.GetArray_ProtocolBase<DB_ACCCHARGE_DATA>();
			ShoppingChargeDatas = Unpacker.GetArray_ProtocolBase<DB_SHOPPINGCHARGE_DATA>();
			ShopFlag = Unpacker.GetProtocolBase<DB_SHOP_FLAG_DATA>();
			FBShareDatas = Unpacker.GetProtocolBase<DB_FBSHARE_DATA>();
			// The byte and string close the layout, so anything appended to PackMembers has to be
			// read after sNotFinishedBattle.
			bNotFinishedBattleType = Unpacker.Get_byte();
			sNotFinishedBattle = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// One string, pName.
	/// </summary>
	public class C2M_CreateRole : ProtocolBase
	{
		public string pName = string.Empty;

		public C2M_CreateRole()
		{
			ID = ProtocolID.C2M_CreateRole;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pName);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pName = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// A result byte, a PlayerDBData record and a whole M2C_LoadMainWndData nested as UpdateData.
	/// Any change to that class's layout also changes what this reply carries.
	/// </summary>
	public class M2C_CreateRole : ProtocolBase
	{
		public byte cResult;
		public PlayerDBData SelfData = new PlayerDBData();
		public M2C_LoadMainWndData UpdateData = new M2C_LoadMainWndData();

		public M2C_CreateRole()
		{
			ID = ProtocolID.M2C_CreateRole;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(SelfData);
			packer.PackProtocolBase(UpdateData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			SelfData = Unpacker.GetProtocolBase<PlayerDBData>();
			UpdateData = Unpacker.GetProtocolBase<M2C_LoadMainWndData>();
		}
	}

	/// <summary>
	/// No fields beyond the base data.
	/// </summary>
	public class C2M_GetLineShareGift : ProtocolBase
	{
		public C2M_GetLineShareGift()
		{
			ID = ProtocolID.C2M_GetLineShareGift;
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
	/// A result byte, then a DB_FBSHARE_DATA record. M2C_GetTwitterShareGift has the same layout
	/// under its own ID.
	/// </summary>
	public class M2C_GetLineShareGift : ProtocolBase
	{
		public byte cResult;
		public DB_FBSHARE_DATA fbShareData = new DB_FBSHARE_DATA();

		public M2C_GetLineShareGift()
		{
			ID = ProtocolID.M2C_GetLineShareGift;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(fbShareData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			fbShareData = Unpacker.GetProtocolBase<DB_FBSHARE_DATA>();
		}
	}

	/// <summary>
	/// No fields beyond the base data.
	/// </summary>
	public class C2M_GetTwitterShareGift : ProtocolBase
	{
		public C2M_GetTwitterShareGift()
		{
			ID = ProtocolID.C2M_GetTwitterShareGift;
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
	/// Same two entries as M2C_GetLineShareGift, told apart only by ProtocolID.
	/// </summary>
	public class M2C_GetTwitterShareGift : ProtocolBase
	{
		public byte cResult;
		public DB_FBSHARE_DATA fbShareData = new DB_FBSHARE_DATA();

		public M2C_GetTwitterShareGift()
		{
			ID = ProtocolID.M2C_GetTwitterShareGift;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(fbShareData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			fbShareData = Unpacker.GetProtocolBase<DB_FBSHARE_DATA>();
		}
	}

	/// <summary>
	/// No fields beyond the base data.
	/// </summary>
	public class C2M_GetLinkBox : ProtocolBase
	{
		public C2M_GetLinkBox()
		{
			ID = ProtocolID.C2M_GetLinkBox;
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
	/// An M2C_AccResData record followed by a signed int, nTotalGet.
	/// </summary>
	public class M2C_GetLinkBox : ProtocolBase
	{
		public M2C_AccResData aAccResData = new M2C_AccResData();
		public int nTotalGet;

		public M2C_GetLinkBox()
		{
			ID = ProtocolID.M2C_GetLinkBox;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(aAccResData);
			packer.Pack_int32(nTotalGet);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			nTotalGet = Unpacker.Get_int32();
		}
	}

	/// <summary>
	/// No fields of its own.
	/// </summary>
	public class M2C_GetCountByBtnMenuWnd : ProtocolBase
	{
		public M2C_GetCountByBtnMenuWnd()
		{
			ID = ProtocolID.M2C_GetCountByBtnMenuWnd;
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
	/// Empty record with the standard wrapped text form; M2C_GetVariousInfo carries it as an array.
	/// </summary>
	public class DB_VARIOUS_INFO : ProtocolBase
	{
		public DB_VARIOUS_INFO()
		{
			ID = ProtocolID.DB_VARIOUS_INFO;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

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
		/// Parsing only skips a leading brace section and then succeeds.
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
	/// No fields.
	/// </summary>
	public class C2M_GetVariousInfo : ProtocolBase
	{
		public C2M_GetVariousInfo()
		{
			ID = ProtocolID.C2M_GetVariousInfo;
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

	public class M2C_GetVariousInfo : ProtocolBase
	{
		/// <summary>
		/// Starts as an empty array and is replaced when unpacked.
		/// </summary>
		public DB_VARIOUS_INFO[] variousInfos = new DB_VARIOUS_INFO[0];

		public M2C_GetVariousInfo()
		{
			ID = ProtocolID.M2C_GetVariousInfo;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(variousInfos);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			variousInfos = Unpacker.GetArray_ProtocolBase<DB_VARIOUS_INFO>();
		}
	}

	/// <summary>
	/// Four fields: a 64-bit lMsgID, name and message strings, and a signed like count. Unlike the
	/// other DB_ records in this file, it has no DefaultToString or DefaultParse override.
	/// </summary>
	public class DB_MSG_DATA : ProtocolBase
	{
		public long lMsgID;
		public string pName = string.Empty;
		public string pMsg = string.Empty;
		public int nLike;

		public DB_MSG_DATA()
		{
			ID = ProtocolID.DB_MSG_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lMsgID);
			packer.Pack_string(pName);
			packer.Pack_string(pMsg);
			packer.Pack_int32(nLike);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lMsgID = Unpacker.Get_int64();
			pName = Unpacker.Get_string();
			pMsg = Unpacker.Get_string();
			nLike = Unpacker.Get_int32();
		}
	}

	/// <summary>
	/// One string, pMsg.
	/// </summary>
	public class C2M_UpdateMsgDatas : ProtocolBase
	{
		public string pMsg = string.Empty;

		public C2M_UpdateMsgDatas()
		{
			ID = ProtocolID.C2M_UpdateMsgDatas;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pMsg);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pMsg = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Reply with an array of DB_MSG_DATA.
	/// </summary>
	public class M2C_UpdateMsgDatas : ProtocolBase
	{
		public DB_MSG_DATA[] MsgDatas = new DB_MSG_DATA[0];

		public M2C_UpdateMsgDatas()
		{
			ID = ProtocolID.M2C_UpdateMsgDatas;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(MsgDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			MsgDatas = Unpacker.GetArray_ProtocolBase<DB_MSG_DATA>();
		}
	}

	/// <summary>
	/// One 64-bit lMsgID, the same width as DB_MSG_DATA.lMsgID.
	/// </summary>
	public class C2M_MsgLike : ProtocolBase
	{
		public long lMsgID;

		public C2M_MsgLike()
		{
			ID = ProtocolID.C2M_MsgLike;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lMsgID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lMsgID = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// A single byte named type.
	/// </summary>
	public class M2C_MsgLikeError : ProtocolBase
	{
		public byte type;

		public M2C_MsgLikeError()
		{
			ID = ProtocolID.M2C_MsgLikeError;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(type);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			type = Unpacker.Get_byte();
		}
	}

	/// <summary>
	/// No fields.
	/// </summary>
	public class C2M_LoadServerSet : ProtocolBase
	{
		public C2M_LoadServerSet()
		{
			ID = ProtocolID.C2M_LoadServerSet;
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
	/// Empty record with the standard wrapped text form, carried as an array in M2C_LoadServerSet.
	/// </summary>
	public class DB_SERVERSET_DATA : ProtocolBase
	{
		public DB_SERVERSET_DATA()
		{
			ID = ProtocolID.DB_SERVERSET_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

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
			return true;
		}
	}

	/// <summary>
	/// Starts as an empty array; GetArray_ProtocolBase replaces it on unpack.
	/// </summary>
	public class M2C_LoadServerSet : ProtocolBase
	{
		public DB_SERVERSET_DATA[] serversets = new DB_SERVERSET_DATA[0];

		public M2C_LoadServerSet()
		{
			ID = ProtocolID.M2C_LoadServerSet;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(serversets);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			serversets = Unpacker.GetArray_ProtocolBase<DB_SERVERSET_DATA>();
		}
	}
}
