/*
 * Serializes the guild battle messages: empty client requests that create and verify a battle or
 * add to the battle count, and server replies carrying battle setup, battle outcome with rewards,
 * and the updated count with items. Each constructor stamps the ProtocolID, PackMembers writes the
 * base fields and then the class's own fields in a fixed order, and UnpackMembers reads them back
 * in that same order. GUILD_CREATE_BATTLE travels inside M2C_GuildCreateBattle as a nested object
 * and also round-trips through a comma-separated text form via DefaultToString and DefaultParse.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Battle setup record sent nested in M2C_GuildCreateBattle; it carries a map id, a drop-rate
	/// bonus, a seed and three arrays, and has both a binary and a text form.
	/// </summary>
	public class GUILD_CREATE_BATTLE : ProtocolBase
	{
		public uint		uMapID;
		public float		fDropRateBonus;
		public int		nSeed;
		/// <summary>
		/// The arrays start empty rather than null, so a freshly built instance already has
		/// something to hand to PackArray and ArrayToString.
		/// </summary>
		public uint[] uPlayerTechDataIDs = new uint[0];
		public DB_HERO_DATA[] cPlayerHeros = new DB_HERO_DATA[0];
		public DB_ITEM_DATA[] cGetWaveDataItems = new DB_ITEM_DATA[0];

		public GUILD_CREATE_BATTLE()
		{
			// ID is fixed here rather than by callers, so each new instance already carries this
			// message's identifier.
			ID = ProtocolID.GUILD_CREATE_BATTLE;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			// Base fields go first, then the six own fields; UnpackMembers must read them in
			// exactly this order or every later field is misread.
			base.PackMembers(ref packer);
			packer.Pack_uint32(uMapID);
			packer.Pack_float(fDropRateBonus);
			packer.Pack_int32(nSeed);
			packer.PackArray(uPlayerTechDataIDs);
			packer.PackArray(cPlayerHeros);
			packer.PackArray(cGetWaveDataItems);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			// Mirrors PackMembers field for field; each array is replaced by the one the unpacker
			// returns rather than filled in place.
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
			fDropRateBonus = Unpacker.Get_float();
			nSeed = Unpacker.Get_int32();
			uPlayerTechDataIDs = Unpacker.GetArray_uint32();
			cPlayerHeros = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			cGetWaveDataItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}

		public override string DefaultToString()
		{
			// The base part is wrapped in braces even when empty, so the text always opens with a
			// block: an empty base gives "{},".
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Integers are written as lowercase hex with a trailing comma, e.g. uMapID 255 gives
			// "ff,"; a negative nSeed such as -1 prints its two's-complement form "ffffffff".
			p += uMapID.ToString("x") + ",";
			p += ValueToString(fDropRateBonus) + ",";
			p += nSeed.ToString("x") + ",";
			p += ArrayToString(uPlayerTechDataIDs) + ",";
			p += ArrayToString(cPlayerHeros) + ",";
			p += ArrayToString(cGetWaveDataItems) + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// An empty string counts as success and leaves every field at its current value.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// After the base parser runs, everything up to and including the first "}," is
				// dropped; if no "}," is found, p is left as the base parser left it.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			// Fields are parsed in the order DefaultToString wrote them; on the first failure it
			// returns false, and fields parsed before that point keep their new values.
			if (!ParseUInt(ref p, ref uMapID)) return false;
			if (!ParseFloat(ref p, ref fDropRateBonus)) return false;
			if (!ParseInt(ref p, ref nSeed)) return false;
			if (!ParseArray(ref p, out uPlayerTechDataIDs)) return false;
			if (!ParseArray(ref p, out cPlayerHeros)) return false;
			if (!ParseArray(ref p, out cGetWaveDataItems)) return false;
			return true;
		}
	}

	public class C2M_GuildCreateBattle : ProtocolBase
	{
		public C2M_GuildCreateBattle()
		{
			ID = ProtocolID.C2M_GuildCreateBattle;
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

	public class M2C_GuildCreateBattle : ProtocolBase
	{
		public int		iResult;
		/// <summary>
		/// Starts as a fresh record so a reply built without setting it still packs a full nested
		/// object.
		/// </summary>
		public GUILD_CREATE_BATTLE pBattle = new GUILD_CREATE_BATTLE();

		public M2C_GuildCreateBattle()
		{
			ID = ProtocolID.M2C_GuildCreateBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(iResult);
			// The nested record is packed as a whole sub-object after iResult, not as separate
			// fields.
			packer.PackProtocolBase(pBattle);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iResult = Unpacker.Get_int32();
			// Replaces pBattle with the newly unpacked instance, so references held to the
			// previous object do not see the new data.
			pBattle = Unpacker.GetProtocolBase<GUILD_CREATE_BATTLE>();
		}
	}

	public class C2M_GuildVerifyBattle : ProtocolBase
	{
		public C2M_GuildVerifyBattle()
		{
			ID = ProtocolID.C2M_GuildVerifyBattle;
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

	public class M2C_GuildVerifyBattle : ProtocolBase
	{
		public int		iResult;
		public bool		bWin;
		public int		nAddPlayerExp;
		public int		nAddMoney;
		public int		nAddMeltingPotExp;
		public uint		uExtraItem;
		/// <summary>
		/// Reward arrays start empty, and the four nested records start as new instances, so an
		/// unset reply still packs.
		/// </summary>
		public DB_ITEM_DATA[] AddRewardItems = new DB_ITEM_DATA[0];
		public DB_HERO_DATA[] AddHeros = new DB_HERO_DATA[0];
		public M2C_AccResData AccResData = new M2C_AccResData();
		public M2C_PointsData PointsData = new M2C_PointsData();
		public DB_GUILD_DATA guildInfo = new DB_GUILD_DATA();
		public DB_GUILD_MEMBER_DATA guildMyInfo = new DB_GUILD_MEMBER_DATA();

		public M2C_GuildVerifyBattle()
		{
			ID = ProtocolID.M2C_GuildVerifyBattle;
		}

		/// <summary>
		/// Members after SUCCESS take consecutive values: FAIL_TIMEOUT is 1 through
		/// FAIL_GuildResult at 5.
		/// </summary>
		public enum ResultType : byte { SUCCESS = 0, FAIL_TIMEOUT, FAIL_GuildScore, FAIL_BattleMiss, FAIL_NOT_FOUND_NOT_ENOUGH_prey, FAIL_GuildResult }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Order on the wire: result, win flag, three int32 gains, extra item id, two arrays,
			// then four nested records.
			packer.Pack_int32(iResult);
			packer.Pack_boolean(bWin);
			packer.Pack_int32(nAddPlayerExp);
			packer.Pack_int32(nAddMoney);
			packer.Pack_int32(nAddMeltingPotExp);
			packer.Pack_uint32(uExtraItem);
			packer.PackArray(AddRewardItems);
			packer.PackArray(AddHeros);
			packer.PackProtocolBase(AccResData);
			packer.PackProtocolBase(PointsData);
			packer.PackProtocolBase(guildInfo);
			packer.PackProtocolBase(guildMyInfo);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iResult = Unpacker.Get_int32();
			bWin = Unpacker.Get_boolean();
			nAddPlayerExp = Unpacker.Get_int32();
			nAddMoney = Unpacker.Get_int32();
			nAddMeltingPotExp = Unpacker.Get_int32();
			uExtraItem = Unpacker.Get_uint32();
			AddRewardItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			AddHeros = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			AccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			PointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
			guildInfo = Unpacker.GetProtocolBase<DB_GUILD_DATA>();
			guildMyInfo = Unpacker.GetProtocolBase<DB_GUILD_MEMBER_DATA>();
		}
	}

	public class C2M_AddGuildBattleCount : ProtocolBase
	{
		public C2M_AddGuildBattleCount()
		{
			ID = ProtocolID.C2M_AddGuildBattleCount;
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

	public class M2C_AddGuildBattleCount : ProtocolBase
	{
		/// <summary>
		/// The result here is a single byte, unlike the int32 iResult used by the other two replies
		/// in this file.
		/// </summary>
		public byte		aResult;
		public int		iCount;
		public DB_ITEM_DATA[] newItemDatas = new DB_ITEM_DATA[0];

		public M2C_AddGuildBattleCount()
		{
			ID = ProtocolID.M2C_AddGuildBattleCount;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.Pack_int32(iCount);
			packer.PackArray(newItemDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			iCount = Unpacker.Get_int32();
			newItemDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}
}
