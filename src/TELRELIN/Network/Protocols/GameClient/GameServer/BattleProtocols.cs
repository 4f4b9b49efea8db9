/*
 * Declares the battle, raid, training, SP-area and activity-map messages with the shared protocol
 * pattern. The constructor sets the ProtocolID, and PackMembers and UnpackMembers handle the
 * fields base-first in one matching order. Several classes have no fields, or no overrides, and so
 * pack to nothing beyond their ID. M2C_CreateBattle and the two map records also give a text form.
 * There, DefaultToString and DefaultParse must list the fields in the same order, with token
 * shapes that match.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_CreateBattle : ProtocolBase
	{
		public uint		uMapID;

		public C2M_CreateBattle()
		{
			ID = ProtocolID.C2M_CreateBattle;
		}

		/// <summary>
		/// Runs from SUCCESS_ at 0 to FAIL_MAP_NOT_FOUND at 4.
		/// </summary>
		public enum ResultType : byte { SUCCESS_ = 0, FAIL_NO_ENOUGH_AP, FAIL_PARTY_HEROS_ZERO, FAIL_PARTY_HEROS_DEAD, FAIL_MAP_NOT_FOUND }

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Packed with Pack, the request is 8 bytes: the ID, then the map ID.
			packer.Pack_uint32(uMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
		}
	}

	public class M2C_CreateBattle : ProtocolBase
	{
		public byte		cResultType;
		public uint		uMapID;
		public DB_HERO_DATA[] RightHeros = new DB_HERO_DATA[0];
		public float		fDropRateBonus;
		public uint[] uTechDataIDs = new uint[0];
		public DB_ITEM_DATA[] cGetWaveDataItems = new DB_ITEM_DATA[0];
		public int		nSeed;
		public long		lBattleStartTime;
		public CLIENT_FRIEND_DATA FriendData = new CLIENT_FRIEND_DATA();
		public M2C_AccResData accResData = new M2C_AccResData();

		public M2C_CreateBattle()
		{
			ID = ProtocolID.M2C_CreateBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResultType);
			packer.Pack_uint32(uMapID);
			packer.PackArray(RightHeros);
			// Written as the float's 4 raw bytes.
			packer.Pack_float(fDropRateBonus);
			packer.PackArray(uTechDataIDs);
			packer.PackArray(cGetWaveDataItems);
			packer.Pack_int32(nSeed);
			packer.Pack_int64(lBattleStartTime);
			// FriendData and accResData come last and carry no length; their own fields decide
			// where the message ends.
			packer.PackProtocolBase(FriendData);
			packer.PackProtocolBase(accResData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResultType = Unpacker.Get_byte();
			uMapID = Unpacker.Get_uint32();
			RightHeros = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			fDropRateBonus = Unpacker.Get_float();
			uTechDataIDs = Unpacker.GetArray_uint32();
			cGetWaveDataItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			nSeed = Unpacker.Get_int32();
			lBattleStartTime = Unpacker.Get_int64();
			FriendData = Unpacker.GetProtocolBase<CLIENT_FRIEND_DATA>();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
		}

		/// <summary>
		/// Map 101 with empty arrays, drop bonus 1.0 and seed -1 gives
		/// "{},0,65,0,3f800000,0,0,ffffffff," followed by the start time and the two braced
		/// records.
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += cResultType.ToString("x") + ",";
			p += uMapID.ToString("x") + ",";
			// ArrayToString leaves off the final comma, so one is added here. Each hero element
			// appears as { then its own text then }.
			p += ArrayToString(RightHeros) + ",";
			p += ValueToString(fDropRateBonus) + ",";
			p += ArrayToString(uTechDataIDs) + ",";
			p += ArrayToString(cGetWaveDataItems) + ",";
			p += nSeed.ToString("x") + ",";
			p += lBattleStartTime.ToString("x") + ",";
			// Written as { then the text then }, to match ParseProtocol, which needs an opening
			// brace and a closing "},".
			p += "{" + FriendData.ToString() + "}" + ",";
			p += "{" + accResData.ToString() + "}" + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// An empty string succeeds and changes nothing. Otherwise fields are overwritten one
			// by one, so a failure partway leaves the earlier fields replaced. The field that
			// failed gets an empty array or a new instance.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			if (!ParseByte(ref p, ref cResultType)) return false;
			if (!ParseUInt(ref p, ref uMapID)) return false;
			if (!ParseArray<DB_HERO_DATA>(ref p, out RightHeros)) return false;
			if (!ParseFloat(ref p, ref fDropRateBonus)) return false;
			// T is inferred as uint from the out field.
			if (!ParseArray(ref p, out uTechDataIDs)) return false;
			if (!ParseArray<DB_ITEM_DATA>(ref p, out cGetWaveDataItems)) return false;
			if (!ParseInt(ref p, ref nSeed)) return false;
			if (!ParseLong(ref p, ref lBattleStartTime)) return false;
			if (!ParseProtocol<CLIENT_FRIEND_DATA>(ref p, out FriendData)) return false;
			if (!ParseProtocol<M2C_AccResData>(ref p, out accResData)) return false;
			return true;
		}
	}

	public class C2M_VerifyBattle : ProtocolBase
	{
		public uint		uMapID;

		public C2M_VerifyBattle()
		{
			ID = ProtocolID.C2M_VerifyBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Same 8-byte layout as C2M_CreateBattle: the ID, then the map ID.
			packer.Pack_uint32(uMapID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
		}
	}

	public class M2C_VerifyBattle : ProtocolBase
	{
		public uint		uMapID;
		/// <summary>
		/// Each bool takes one byte. On reading, any nonzero byte counts as true.
		/// </summary>
		public bool		bWin;
		public bool		bFirstWin;
		public bool		bLockProduct;
		public DB_ITEM_DATA[] AddRewardItems = new DB_ITEM_DATA[0];
		public uint[] RewardItemXIDs = new uint[0];
		public DB_ITEM_DATA[] FirstKillRewardItems = new DB_ITEM_DATA[0];
		public DB_HERO_DATA[] AddHeros = new DB_HERO_DATA[0];
		/// <summary>
		/// The three nested records sit between the four arrays and the integers at the end, with
		/// no counts.
		/// </summary>
		public DB_MAP_DATA AddDBMapData = new DB_MAP_DATA();
		public M2C_AccResData AccResData = new M2C_AccResData();
		public M2C_PointsData PointsData = new M2C_PointsData();
		public int		nAddMoney;
		public int		nAddPlayerExp;
		public int		nAddMeltingPotExp;
		public uint		uExtraItem;
		public int		iActivityPoint;
		public int		nSprinkerGet;
		public int		nWeaponGet;

		public M2C_VerifyBattle()
		{
			ID = ProtocolID.M2C_VerifyBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uMapID);
			packer.Pack_boolean(bWin);
			packer.Pack_boolean(bFirstWin);
			packer.Pack_boolean(bLockProduct);
			packer.PackArray(AddRewardItems);
			packer.PackArray(RewardItemXIDs);
			packer.PackArray(FirstKillRewardItems);
			packer.PackArray(AddHeros);
			packer.PackProtocolBase(AddDBMapData);
			packer.PackProtocolBase(AccResData);
			packer.PackProtocolBase(PointsData);
			// The message ends with seven 4-byte integers: 28 bytes after the third nested record.
			packer.Pack_int32(nAddMoney);
			packer.Pack_int32(nAddPlayerExp);
			packer.Pack_int32(nAddMeltingPotExp);
			packer.Pack_uint32(uExtraItem);
			packer.Pack_int32(iActivityPoint);
			packer.Pack_int32(nSprinkerGet);
			packer.Pack_int32(nWeaponGet);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uMapID = Unpacker.Get_uint32();
			bWin = Unpacker.Get_boolean();
			bFirstWin = Unpacker.Get_boolean();
			bLockProduct = Unpacker.Get_boolean();
			AddRewardItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			RewardItemXIDs = Unpacker.GetArray_uint32();
			FirstKillRewardItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			AddHeros = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			AddDBMapData = Unpacker.GetProtocolBase<DB_MAP_DATA>();
			AccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			PointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
			nAddMoney = Unpacker.Get_int32();
			nAddPlayerExp = Unpacker.Get_int32();
			nAddMeltingPotExp = Unpacker.Get_int32();
			uExtraItem = Unpacker.Get_uint32();
			iActivityPoint = Unpacker.Get_int32();
			nSprinkerGet = Unpacker.Get_int32();
			nWeaponGet = Unpacker.Get_int32();
		}
	}

	public class C2M_BattleRebirth : ProtocolBase
	{
		public int		nThCmd;

		public C2M_BattleRebirth()
		{
			ID = ProtocolID.C2M_BattleRebirth;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Packed with Pack, the request is 8 bytes: the ID, then nThCmd.
			packer.Pack_int32(nThCmd);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nThCmd = Unpacker.Get_int32();
		}
	}

	public class M2C_BattleRebirth : ProtocolBase
	{
		public int		nThCmd;
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];

		public M2C_BattleRebirth()
		{
			ID = ProtocolID.M2C_BattleRebirth;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nThCmd);
			packer.PackArray(UpdateItem);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nThCmd = Unpacker.Get_int32();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	public class C2M_Raids : ProtocolBase
	{
		public uint		uMapID;

		public C2M_Raids()
		{
			ID = ProtocolID.C2M_Raids;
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
	}

	public class M2C_Raids : ProtocolBase
	{
		public byte		cResult;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_ITEM_DATA[] addRewardItems = new DB_ITEM_DATA[0];
		public DB_HERO_DATA[] addHeros = new DB_HERO_DATA[0];

		public M2C_Raids()
		{
			ID = ProtocolID.M2C_Raids;
		}

		/// <summary>
		/// AND_SETUP (0) is the only named value; GetAndSetResult still converts any byte.
		/// </summary>
		public enum RESULT : byte { AND_SETUP = 0 }

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			// Here the nested record comes before the arrays, unlike M2C_StartAdvanture. Each
			// reply's own order is the one UnpackMembers must follow.
			packer.PackProtocolBase(accResData);
			packer.PackArray(addRewardItems);
			packer.PackArray(addHeros);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			addRewardItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			addHeros = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
		}
	}

	public class M2C_StartTrainingBattle : ProtocolBase
	{
		/// <summary>
		/// There is no RESULT enum or accessor here; the byte is read and written as it is.
		/// </summary>
		public byte		cResult;
		public TRAINING_CREATE_BATTLE aTrainingBattle = new TRAINING_CREATE_BATTLE();

		public M2C_StartTrainingBattle()
		{
			ID = ProtocolID.M2C_StartTrainingBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aTrainingBattle);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aTrainingBattle = Unpacker.GetProtocolBase<TRAINING_CREATE_BATTLE>();
		}
	}

	/// <summary>
	/// Overrides neither member method, so Pack writes only the 4-byte ID and Unpack reads only
	/// that.
	/// </summary>
	public class C2M_TrainingVerifyBattle : ProtocolBase
	{
		public C2M_TrainingVerifyBattle()
		{
			ID = ProtocolID.C2M_TrainingVerifyBattle;
		}
	}

	public class M2C_TrainingVerifyBattle : ProtocolBase
	{
		public byte		cResult;
		/// <summary>
		/// Two bytes follow the ID: the result, then the win flag.
		/// </summary>
		public bool		bWin;

		public M2C_TrainingVerifyBattle()
		{
			ID = ProtocolID.M2C_TrainingVerifyBattle;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.Pack_boolean(bWin);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			bWin = Unpacker.Get_boolean();
		}
	}

	/// <summary>
	/// Has no fields, so inside M2C_LoadSPArea each element adds no bytes. Each unpacked element
	/// gets the ID its constructor sets, since element IDs are not in the data.
	/// </summary>
	public class DB_SPMAP_DATA : ProtocolBase
	{
		public DB_SPMAP_DATA()
		{
			ID = ProtocolID.DB_SPMAP_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		/// <summary>
		/// Gives "{}," for every instance.
		/// </summary>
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
			// Accepts "{}," by removing the brace and then everything up to and including the
			// first "},".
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

	public class C2M_LoadSPArea : ProtocolBase
	{
		/// <summary>
		/// Its overrides only call the base, so the packed message is the 4-byte ID alone. The same
		/// holds for both GetOneSPArea classes below.
		/// </summary>
		public C2M_LoadSPArea()
		{
			ID = ProtocolID.C2M_LoadSPArea;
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

	public class M2C_LoadSPArea : ProtocolBase
	{
		public DB_SPMAP_DATA[] aSPMapDatas = new DB_SPMAP_DATA[0];

		public M2C_LoadSPArea()
		{
			ID = ProtocolID.M2C_LoadSPArea;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// With N records, the fields are just the 4-byte count N.
			packer.PackArray(aSPMapDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aSPMapDatas = Unpacker.GetArray_ProtocolBase<DB_SPMAP_DATA>();
		}
	}

	public class C2M_GetOneSPArea : ProtocolBase
	{
		public C2M_GetOneSPArea()
		{
			ID = ProtocolID.C2M_GetOneSPArea;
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

	public class M2C_GetOneSPArea : ProtocolBase
	{
		public M2C_GetOneSPArea()
		{
			ID = ProtocolID.M2C_GetOneSPArea;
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
	/// Same shape as DB_SPMAP_DATA: no fields, no bytes per element, and the text "{},".
	/// </summary>
	public class DB_ACTIVITYMAP_DATA : ProtocolBase
	{
		public DB_ACTIVITYMAP_DATA()
		{
			ID = ProtocolID.DB_ACTIVITYMAP_DATA;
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

	public class M2C_LoadActivityMap : ProtocolBase
	{
		public DB_ACTIVITYMAP_DATA[] aActivityMapDatas = new DB_ACTIVITYMAP_DATA[0];

		public M2C_LoadActivityMap()
		{
			ID = ProtocolID.M2C_LoadActivityMap;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(aActivityMapDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Reads a count and creates that many empty records without reading any more bytes.
			aActivityMapDatas = Unpacker.GetArray_ProtocolBase<DB_ACTIVITYMAP_DATA>();
		}
	}
}
