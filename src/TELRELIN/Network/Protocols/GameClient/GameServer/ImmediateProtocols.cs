/*
 * Declares message classes on ProtocolBase. DB_IMMEDIATE_DATA adds no fields,
 * DB_IMMEDIATE_SCHEDULE_DATA adds one int32, and the C2M_ types carry nothing beyond the base. The
 * M2C_ types start with a result byte and embed DB_IMMEDIATE_DATA; most of them also carry
 * DB_ITEM_DATA arrays and a uint32. Binary layout is positional, with the base first and then each
 * field, and it is read back in the same order. Only the two DB_ records override DefaultToString
 * and DefaultParse, wrapping the base text in braces and writing numbers as comma-terminated hex.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Adds nothing to the base in either the binary or the text form. The replies below embed it,
	/// so they carry exactly what ProtocolBase writes for it.
	/// </summary>
	public class DB_IMMEDIATE_DATA : ProtocolBase
	{
		public DB_IMMEDIATE_DATA()
		{
			ID = ProtocolID.DB_IMMEDIATE_DATA;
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
				// The first "}," left after the base parse ends the base block. Without one, p is
				// kept as the base left it.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			return true;
		}
	}

	public class DB_IMMEDIATE_SCHEDULE_DATA : ProtocolBase
	{
		public int		iPicID;

		public DB_IMMEDIATE_SCHEDULE_DATA()
		{
			ID = ProtocolID.DB_IMMEDIATE_SCHEDULE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(iPicID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			iPicID = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// iPicID = 4096 prints as "1000,", so with an empty base the whole text is "{},1000,".
			p += iPicID.ToString("x") + ",";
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
			// Also reached when p does not start with '{'; in that case the text is read directly
			// as iPicID.
			if (!ParseInt(ref p, ref iPicID)) return false;
			return true;
		}
	}

	/// <summary>
	/// No fields beyond the base; only the constructor's ID distinguishes it.
	/// </summary>
	public class C2M_GetImmediateData : ProtocolBase
	{
		public C2M_GetImmediateData()
		{
			ID = ProtocolID.C2M_GetImmediateData;
		}
	}

	/// <summary>
	/// Same sequence as M2C_GetHitWallData minus the int32 iReward, so the end time is followed
	/// directly by the champion record.
	/// </summary>
	public class M2C_GetImmediateData : ProtocolBase
	{
		public byte		cResult;
		public DB_IMMEDIATE_SCHEDULE_DATA aImmediateScheduleData = new DB_IMMEDIATE_SCHEDULE_DATA();
		public DB_IMMEDIATE_DATA aImmediateData = new DB_IMMEDIATE_DATA();
		public int		iMyRank;
		public long		lEndTime;
		public RANKING_DATA cChampionData = new RANKING_DATA();
		/// <summary>
		/// Has no initializer, so it stays null unless assigned before packing.
		/// </summary>
		public string		cChampionTalk;

		public M2C_GetImmediateData()
		{
			ID = ProtocolID.M2C_GetImmediateData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aImmediateScheduleData);
			packer.PackProtocolBase(aImmediateData);
			packer.Pack_int32(iMyRank);
			packer.Pack_int64(lEndTime);
			packer.PackProtocolBase(cChampionData);
			packer.Pack_string(cChampionTalk);
		}

		/// <summary>
		/// Must mirror PackMembers field for field; a missing or reordered read shifts every value
		/// after it.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aImmediateScheduleData = Unpacker.GetProtocolBase<DB_IMMEDIATE_SCHEDULE_DATA>();
			aImmediateData = Unpacker.GetProtocolBase<DB_IMMEDIATE_DATA>();
			iMyRank = Unpacker.Get_int32();
			lEndTime = Unpacker.Get_int64();
			cChampionData = Unpacker.GetProtocolBase<RANKING_DATA>();
			cChampionTalk = Unpacker.Get_string();
		}
	}

	public class C2M_GetImmediateDailyRankData : ProtocolBase
	{
		public C2M_GetImmediateDailyRankData()
		{
			ID = ProtocolID.C2M_GetImmediateDailyRankData;
		}
	}

	/// <summary>
	/// Result byte, updated record, item array, then a uint32. The three M2C_ classes that follow
	/// M2C_GetImmediateData all share this layout and differ only in field names.
	/// </summary>
	public class M2C_GetImmediateDailyRankData : ProtocolBase
	{
		public byte		cResult;
		public DB_IMMEDIATE_DATA aImmediateData = new DB_IMMEDIATE_DATA();
		/// <summary>
		/// Zero-length by default, so a new instance holds an empty array rather than null.
		/// </summary>
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		uSPItemID;

		public M2C_GetImmediateDailyRankData()
		{
			ID = ProtocolID.M2C_GetImmediateDailyRankData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aImmediateData);
			packer.PackArray(aAllItems);
			packer.Pack_uint32(uSPItemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aImmediateData = Unpacker.GetProtocolBase<DB_IMMEDIATE_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			uSPItemID = Unpacker.Get_uint32();
		}
	}

	public class C2M_GetImmediatePlaceReward : ProtocolBase
	{
		public C2M_GetImmediatePlaceReward()
		{
			ID = ProtocolID.C2M_GetImmediatePlaceReward;
		}
	}

	public class M2C_GetImmediatePlaceReward : ProtocolBase
	{
		/// <summary>
		/// The result byte is named bResult here but occupies the same first position as cResult in
		/// the sibling classes.
		/// </summary>
		public byte		bResult;
		public DB_IMMEDIATE_DATA aImmediateData = new DB_IMMEDIATE_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		public uint		personitemID;

		public M2C_GetImmediatePlaceReward()
		{
			ID = ProtocolID.M2C_GetImmediatePlaceReward;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(bResult);
			packer.PackProtocolBase(aImmediateData);
			packer.PackArray(aAllItems);
			packer.Pack_uint32(personitemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bResult = Unpacker.Get_byte();
			aImmediateData = Unpacker.GetProtocolBase<DB_IMMEDIATE_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			personitemID = Unpacker.Get_uint32();
		}
	}

	public class C2M_GetImmediateDailyQuestReward : ProtocolBase
	{
		public C2M_GetImmediateDailyQuestReward()
		{
			ID = ProtocolID.C2M_GetImmediateDailyQuestReward;
		}
	}

	public class M2C_GetImmediateDailyQuestReward : ProtocolBase
	{
		public byte		cResult;
		public DB_IMMEDIATE_DATA aImmediateData = new DB_IMMEDIATE_DATA();
		public DB_ITEM_DATA[] aAllItems = new DB_ITEM_DATA[0];
		/// <summary>
		/// Last on the wire, read after the item array has been consumed.
		/// </summary>
		public uint		uItemID;

		public M2C_GetImmediateDailyQuestReward()
		{
			ID = ProtocolID.M2C_GetImmediateDailyQuestReward;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(aImmediateData);
			packer.PackArray(aAllItems);
			packer.Pack_uint32(uItemID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			aImmediateData = Unpacker.GetProtocolBase<DB_IMMEDIATE_DATA>();
			aAllItems = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			uItemID = Unpacker.Get_uint32();
		}
	}
}
