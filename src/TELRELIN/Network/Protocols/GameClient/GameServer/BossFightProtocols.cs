/*
 * Defines the boss-fight messages. Client requests (C2M_) mostly carry nothing beyond their ID.
 * Server replies (M2C_) start with a result byte and then nested records: the DB_ record types,
 * BOSS_CREATE_BATTLE, RANKING_DATA and item arrays. Every PackMembers writes the base members
 * first and then its own fields in declaration order. The matching UnpackMembers reads them back
 * in the same order and reassigns each nested field to the object the unpacker returns. The record
 * types and M2C_BossCreateBattle also have a text form, built by DefaultToString and read by
 * DefaultParse: the base part in braces, then comma-terminated fields.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Record with no fields of its own here, so it packs as just its base members. It is nested in
	/// most of the replies below, sometimes more than once.
	/// </summary>
	public class DB_BOSSFIGHT_DATA : ProtocolBase
	{
		public DB_BOSSFIGHT_DATA()
		{
			ID = ProtocolID.DB_BOSSFIGHT_DATA;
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
			// The base text is wrapped as "{...}," and an empty base becomes "{},". This gives
			// DefaultParse a "}," marker to skip past.
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// Empty input counts as success. Input not starting with '{' skips the base step and
			// consumes nothing.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// Moves p just past the first "}," after the base parse. With no match, p is left
				// unchanged.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			return true;
		}
	}

	/// <summary>
	/// Schedule record with no fields of its own; its text form follows the same brace-and-comma
	/// pattern as DB_BOSSFIGHT_DATA.
	/// </summary>
	public class DB_BOSSFIGHT_SCHEDULE_DATA : ProtocolBase
	{
		public DB_BOSSFIGHT_SCHEDULE_DATA()
		{
			ID = ProtocolID.DB_BOSSFIGHT_SCHEDULE_DATA;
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
	/// Support record, used twice in M2C_GetBossFightData with the same layout.
	/// </summary>
	public class DB_BOSSFIGHT_SUPPORT_DATA : ProtocolBase
	{
		public DB_BOSSFIGHT_SUPPORT_DATA()
		{
			ID = ProtocolID.DB_BOSSFIGHT_SUPPORT_DATA;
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
	/// Report record, carried only by M2C_GetBossReport in this file.
	/// </summary>
	public class DB_BOSSFIGHT_REPORT_DATA : ProtocolBase
	{
		public DB_BOSSFIGHT_REPORT_DATA()
		{
			ID = ProtocolID.DB_BOSSFIGHT_REPORT_DATA;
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
	/// Request with no payload beyond the base; pack and unpack are overridden only to call the
	/// base.
	/// </summary>
	public class C2M_GetBossFightData : ProtocolBase
	{
		public C2M_GetBossFightData()
		{
			ID = ProtocolID.C2M_GetBossFightData;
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
	/// Reply layout is the result byte, four nested records, two int32 ranks, a RANKING_DATA record
	/// and a string.
	/// </summary>
	public class M2C_GetBossFightData : ProtocolBase
	{
		public byte		cResult;
		public DB_BOSSFIGHT_SCHEDULE_DATA aBossScheduleData = new DB_BOSSFIGHT_SCHEDULE_DATA();
		public DB_BOSSFIGHT_DATA aBossFightData = new DB_BOSSFIGHT_DATA();
		/// <summary>
		/// Both support fields share one record type. They are packed back to back with identical
		/// layout, so only their position tells them apart.
		/// </summary>
		public DB_BOSSFIGHT_SUPPORT_DATA aGuildSupportData = new DB_BOSSFIGHT_SUPPORT_DATA();
		public DB_BOSSFIGHT_SUPPORT_DATA FriendBossData = new DB_BOSSFIGHT_SUPPORT_DATA();
		public int		iMyRank;
		public int		iGuildRank;
		public RANKING_DATA cChampionData = new RANKING_DATA();
		/// <summary>
		/// Has no initializer, unlike the other reference fields here, so it is null until assigned
		/// or unpacked.
		/// </summary>
		public string		cChampionTalk;

		public M2C_GetBossFightData()
		{
			ID = ProtocolID.M2C_GetBossFightData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			// Order here is the wire order. Inserting or moving a field means changing
			// UnpackMembers at the same position.
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aBossScheduleData);
			packer.PackProtocolBase(aBossFightData);
			packer.PackProtocolBase(aGuildSupportData);
			packer.PackProtocolBase(FriendBossData);
			packer.Pack_int32(iMyRank);
			packer.Pack_int32(iGuildRank);
			packer.PackProtocolBase(cChampionData);
			packer.Pack_string(cChampionTalk);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aBossScheduleData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_SCHEDULE_DATA>();
			aBossFightData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
			aGuildSupportData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_SUPPORT_DATA>();
			FriendBossData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_SUPPORT_DATA>();
			iMyRank = Unpacker.Get_int32();
			iGuildRank = Unpacker.Get_int32();
			cChampionData = Unpacker.GetProtocolBase<RANKING_DATA>();
			cChampionTalk = Unpacker.Get_string();
		}
	}

	/// <summary>
	/// Request with no payload beyond the base.
	/// </summary>
	public class C2M_CheckBossOpen : ProtocolBase
	{
		public C2M_CheckBossOpen()
		{
			ID = ProtocolID.C2M_CheckBossOpen;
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
	/// Reply holding a result byte followed by one boss record.
	/// </summary>
	public class M2C_CheckBossOpen : ProtocolBase
	{
		public byte		cResult;
		public DB_BOSSFIGHT_DATA bossdata = new DB_BOSSFIGHT_DATA();

		public M2C_CheckBossOpen()
		{
			ID = ProtocolID.M2C_CheckBossOpen;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(bossdata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			bossdata = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
		}
	}

	/// <summary>
	/// Overrides only the constructor, so its binary form comes from the base alone.
	/// </summary>
	public class C2M_GetChallengeBossData : ProtocolBase
	{
		public C2M_GetChallengeBossData()
		{
			ID = ProtocolID.C2M_GetChallengeBossData;
		}
	}

	public class M2C_GetChallengeBossData : ProtocolBase
	{
		public byte		cResult;
		public DB_BOSSFIGHT_DATA BossData = new DB_BOSSFIGHT_DATA();

		public M2C_GetChallengeBossData()
		{
			ID = ProtocolID.M2C_GetChallengeBossData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(BossData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			BossData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
		}
	}

	/// <summary>
	/// Record carrying uMapID, nSeed, the uPlayerTechDataIDs and cPlayerHeros arrays, and a boss
	/// record. It travels nested inside M2C_BossCreateBattle and has both a binary and a text form.
	/// </summary>
	public class BOSS_CREATE_BATTLE : ProtocolBase
	{
		public uint		uMapID;
		public int		nSeed;
		public uint[] uPlayerTechDataIDs = new uint[0];
		public DB_HERO_DATA[] cPlayerHeros = new DB_HERO_DATA[0];
		public DB_BOSSFIGHT_DATA BossData = new DB_BOSSFIGHT_DATA();

		public BOSS_CREATE_BATTLE()
		{
			ID = ProtocolID.BOSS_CREATE_BATTLE;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// uint32, int32, uint32 array, hero array, boss record. UnpackMembers and DefaultParse
			// both follow this same sequence.
			packer.Pack_uint32(uMapID);
			packer.Pack_int32(nSeed);
			packer.PackArray(uPlayerTechDataIDs);
			packer.PackArray(cPlayerHeros);
			packer.PackProtocolBase(BossData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
			nSeed = Unpacker.Get_int32();
			uPlayerTechDataIDs = Unpacker.GetArray_uint32();
			cPlayerHeros = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			BossData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// Numbers are written in lowercase hex. For example, uMapID 300 gives "12c,", and
			// nSeed -1 gives "ffffffff," because hex formatting of an int uses its
			// two's-complement bits.
			p += uMapID.ToString("x") + ",";
			p += nSeed.ToString("x") + ",";
			// Each array is rendered by ArrayToString and followed by a comma, just like the
			// scalar fields.
			p += ArrayToString(uPlayerTechDataIDs) + ",";
			p += ArrayToString(cPlayerHeros) + ",";
			// The boss record is wrapped in braces with a trailing comma, using its ToString
			// rather than calling DefaultToString directly.
			p += "{" + BossData.ToString() + "}" + ",";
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
			// Fields are read in the order DefaultToString wrote them. The first helper that
			// returns false makes the whole parse return false, and later fields are not read.
			if (!ParseUInt(ref p, ref uMapID)) return false;
			if (!ParseInt(ref p, ref nSeed)) return false;
			if (!ParseArray(ref p, out uPlayerTechDataIDs)) return false;
			if (!ParseArray<DB_HERO_DATA>(ref p, out cPlayerHeros)) return false;
			if (!ParseProtocol<DB_BOSSFIGHT_DATA>(ref p, out BossData)) return false;
			return true;
		}
	}

	public class C2M_BossCreateBattle : ProtocolBase
	{
		public C2M_BossCreateBattle()
		{
			ID = ProtocolID.C2M_BossCreateBattle;
		}
	}

	/// <summary>
	/// Reply wrapping a result byte and a full BOSS_CREATE_BATTLE record, in both binary and text
	/// form.
	/// </summary>
	public class M2C_BossCreateBattle : ProtocolBase
	{
		public byte		cResult;
		public BOSS_CREATE_BATTLE pBattle = new BOSS_CREATE_BATTLE();

		public M2C_BossCreateBattle()
		{
			ID = ProtocolID.M2C_BossCreateBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(pBattle);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			pBattle = Unpacker.GetProtocolBase<BOSS_CREATE_BATTLE>();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// The result byte is written as hex, so 10 becomes "a,". The nested battle then
			// follows in braces.
			p += cResult.ToString("x") + ",";
			p += "{" + pBattle.ToString() + "}" + ",";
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
			// Reads the result byte, then the nested battle through ParseProtocol, which reassigns
			// pBattle.
			if (!ParseByte(ref p, ref cResult)) return false;
			if (!ParseProtocol<BOSS_CREATE_BATTLE>(ref p, out pBattle)) return false;
			return true;
		}
	}

	public class C2M_BossVerifyBattle : ProtocolBase
	{
		public C2M_BossVerifyBattle()
		{
			ID = ProtocolID.C2M_BossVerifyBattle;
		}
	}

	/// <summary>
	/// Reply giving a result byte, a win flag, two int32 values and the updated boss record.
	/// </summary>
	public class M2C_BossVerifyBattle : ProtocolBase
	{
		public byte		cResult;
		public bool		bWin;
		public int		BossHP;
		public int		myInjure;
		public DB_BOSSFIGHT_DATA cBossFightData = new DB_BOSSFIGHT_DATA();

		public M2C_BossVerifyBattle()
		{
			ID = ProtocolID.M2C_BossVerifyBattle;
		}

		/// <summary>
		/// Names only the value 3. cResult stays a plain byte, so values without a name can still
		/// arrive and must be handled by the reader.
		/// </summary>
		public enum ResultType : byte { SUCCESS_TIAN_BOSS = 3 }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Write order is byte, boolean, int32, int32, then the boss record; UnpackMembers
			// mirrors it exactly.
			packer.Pack_byte(cResult);
			packer.Pack_boolean(bWin);
			packer.Pack_int32(BossHP);
			packer.Pack_int32(myInjure);
			packer.PackProtocolBase(cBossFightData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			bWin = Unpacker.Get_boolean();
			BossHP = Unpacker.Get_int32();
			myInjure = Unpacker.Get_int32();
			cBossFightData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
		}
	}

	/// <summary>
	/// Request carrying a single uint32 boss ID after the base members.
	/// </summary>
	public class C2M_AddendumBossVerifyBattle : ProtocolBase
	{
		public uint		uBossID;

		public C2M_AddendumBossVerifyBattle()
		{
			ID = ProtocolID.C2M_AddendumBossVerifyBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uBossID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uBossID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Reply holding a result byte and the reward items as an array of item records.
	/// </summary>
	public class M2C_AddendumBossVerifyBattle : ProtocolBase
	{
		public byte		cResult;
		public DB_ITEM_DATA[] GetReward = new DB_ITEM_DATA[0];

		public M2C_AddendumBossVerifyBattle()
		{
			ID = ProtocolID.M2C_AddendumBossVerifyBattle;
		}

		/// <summary>
		/// Only 0 is named here; other result values reach cResult as raw bytes.
		/// </summary>
		public enum ResultType : byte { BOSS_SUCCESS = 0 }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackArray(GetReward);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			GetReward = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	/// <summary>
	/// Request carrying one 64-bit value, packed as int64.
	/// </summary>
	public class C2M_BossFightForHelp : ProtocolBase
	{
		public long		lFAid;

		public C2M_BossFightForHelp()
		{
			ID = ProtocolID.C2M_BossFightForHelp;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lFAid);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lFAid = Unpacker.Get_int64();
		}
	}

	/// <summary>
	/// Reply with a result byte and the boss record after the help request.
	/// </summary>
	public class M2C_BossFightForHelp : ProtocolBase
	{
		public byte		cResult;
		public DB_BOSSFIGHT_DATA BossData = new DB_BOSSFIGHT_DATA();

		public M2C_BossFightForHelp()
		{
			ID = ProtocolID.M2C_BossFightForHelp;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(BossData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			BossData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
		}
	}

	/// <summary>
	/// Request with no payload beyond its ID.
	/// </summary>
	public class C2M_BossFightSendFriendHelp : ProtocolBase
	{
		public C2M_BossFightSendFriendHelp()
		{
			ID = ProtocolID.C2M_BossFightSendFriendHelp;
		}
	}

	/// <summary>
	/// Reply with a result byte and a boss record, the same layout as M2C_CheckBossOpen.
	/// </summary>
	public class M2C_BossFightSendFriendHelp : ProtocolBase
	{
		public byte		cResult;
		public DB_BOSSFIGHT_DATA bossdata = new DB_BOSSFIGHT_DATA();

		public M2C_BossFightSendFriendHelp()
		{
			ID = ProtocolID.M2C_BossFightSendFriendHelp;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(bossdata);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			bossdata = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
		}
	}

	/// <summary>
	/// Request with no payload beyond its ID.
	/// </summary>
	public class C2M_BossFightForFriendHelp : ProtocolBase
	{
		public C2M_BossFightForFriendHelp()
		{
			ID = ProtocolID.C2M_BossFightForFriendHelp;
		}
	}

	/// <summary>
	/// Reply with a result byte followed by one friend record instead of a boss record.
	/// </summary>
	public class M2C_BossFightForFriendHelp : ProtocolBase
	{
		public byte		cResult;
		public CLIENT_FRIEND_DATA FriendData = new CLIENT_FRIEND_DATA();

		public M2C_BossFightForFriendHelp()
		{
			ID = ProtocolID.M2C_BossFightForFriendHelp;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(FriendData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			FriendData = Unpacker.GetProtocolBase<CLIENT_FRIEND_DATA>();
		}
	}

	/// <summary>
	/// Request with no payload beyond its ID.
	/// </summary>
	public class C2M_BuyBossAP : ProtocolBase
	{
		public C2M_BuyBossAP()
		{
			ID = ProtocolID.C2M_BuyBossAP;
		}
	}

	/// <summary>
	/// Its result byte is named bResult, not cResult as in most replies, but it sits in the same
	/// first position on the wire.
	/// </summary>
	public class M2C_BuyBossAP : ProtocolBase
	{
		public byte		bResult;
		public DB_BOSSFIGHT_DATA cBossData = new DB_BOSSFIGHT_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public M2C_PointsData cPointsData = new M2C_PointsData();

		public M2C_BuyBossAP()
		{
			ID = ProtocolID.M2C_BuyBossAP;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Byte, boss record, item array, points record; UnpackMembers reads them in this
			// order.
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(cBossData);
			packer.PackArray(aAllItems);
			packer.PackProtocolBase(cPointsData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			cBossData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			cPointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
		}
	}

	/// <summary>
	/// Request with no payload beyond its ID.
	/// </summary>
	public class C2M_GetBossFightAccItem : ProtocolBase
	{
		public C2M_GetBossFightAccItem()
		{
			ID = ProtocolID.C2M_GetBossFightAccItem;
		}
	}

	public class M2C_GetBossFightAccItem : ProtocolBase
	{
		public byte		cResult;
		public DB_BOSSFIGHT_DATA DBBossData = new DB_BOSSFIGHT_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		itemID;

		public M2C_GetBossFightAccItem()
		{
			ID = ProtocolID.M2C_GetBossFightAccItem;
		}

		/// <summary>
		/// Implicit numbering gives szSUCCESS 0, szFAIL_NO_MAP 1, szFAIL_STATE_ERROR 2,
		/// szFAIL_NOT_OPEN 3 and szFAIL_NO_ENOUGH_TIEM 4. These values arrive in cResult as a raw
		/// byte.
		/// </summary>
		public enum ResultType : byte { szSUCCESS = 0, szFAIL_NO_MAP, szFAIL_STATE_ERROR, szFAIL_NOT_OPEN, szFAIL_NO_ENOUGH_TIEM }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(DBBossData);
			packer.PackArray(aAllItems);
			// itemID comes last, after the variable-length item array, so it can only be read once
			// that array has been fully unpacked.
			packer.Pack_uint32(itemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			DBBossData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			itemID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Request with no payload beyond its ID.
	/// </summary>
	public class C2M_GetBossFightRankReward : ProtocolBase
	{
		public C2M_GetBossFightRankReward()
		{
			ID = ProtocolID.C2M_GetBossFightRankReward;
		}
	}

	/// <summary>
	/// Same layout as M2C_GetBossFightGuildRankReward: result byte, boss record, item array, then a
	/// uint32.
	/// </summary>
	public class M2C_GetBossFightRankReward : ProtocolBase
	{
		public byte		bResult;
		public DB_BOSSFIGHT_DATA aBossData = new DB_BOSSFIGHT_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		personitemID;

		public M2C_GetBossFightRankReward()
		{
			ID = ProtocolID.M2C_GetBossFightRankReward;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(aBossData);
			packer.PackArray(aAllItems);
			// The trailing uint32 is read last, after the item array.
			packer.Pack_uint32(personitemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			aBossData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			personitemID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Request with no payload beyond its ID.
	/// </summary>
	public class C2M_GetBossFightGuildRankReward : ProtocolBase
	{
		public C2M_GetBossFightGuildRankReward()
		{
			ID = ProtocolID.C2M_GetBossFightGuildRankReward;
		}
	}

	public class M2C_GetBossFightGuildRankReward : ProtocolBase
	{
		public byte		bResult;
		public DB_BOSSFIGHT_DATA aBossData = new DB_BOSSFIGHT_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		guilditemID;

		public M2C_GetBossFightGuildRankReward()
		{
			ID = ProtocolID.M2C_GetBossFightGuildRankReward;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(aBossData);
			packer.PackArray(aAllItems);
			// Written after the item array, so its offset depends on that array's packed length.
			packer.Pack_uint32(guilditemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			aBossData = Unpacker.GetProtocolBase<DB_BOSSFIGHT_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			guilditemID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Request with no payload beyond its ID.
	/// </summary>
	public class C2M_GetBossReport : ProtocolBase
	{
		public C2M_GetBossReport()
		{
			ID = ProtocolID.C2M_GetBossReport;
		}
	}

	/// <summary>
	/// Reply with a result byte and the single report record.
	/// </summary>
	public class M2C_GetBossReport : ProtocolBase
	{
		public byte		cResult;
		public DB_BOSSFIGHT_REPORT_DATA BossReport = new DB_BOSSFIGHT_REPORT_DATA();

		public M2C_GetBossReport()
		{
			ID = ProtocolID.M2C_GetBossReport;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			// The report record is the only nested object; it is packed after the result byte and
			// read back in that order.
			packer.PackProtocolBase(BossReport);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			BossReport = Unpacker.GetProtocolBase<DB_BOSSFIGHT_REPORT_DATA>();
		}
	}
}
