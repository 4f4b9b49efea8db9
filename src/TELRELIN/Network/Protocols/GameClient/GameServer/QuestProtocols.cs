/*
 * Defines the quest, achievement, event-book and favorability messages, plus the small records
 * they embed. As in the other message classes, PackMembers writes the base members and then the
 * fields in declared order, and UnpackMembers must mirror that order exactly. The four DB_ records
 * also have a text form: the base text in braces, then fields in hex, each followed by a comma,
 * which DefaultParse consumes from the front. The finish replies store their outcome in a single
 * byte, cResult, and expose it through a typed RESULT property. Each reply class defines its own
 * RESULT values.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Record holding one quest ID, carried in arrays by M2C_UpdateQuest, M2C_LoadQuestData and
	/// M2C_FinishQuest.
	/// </summary>
	public class DB_QUEST_DATA : ProtocolBase
	{
		public uint uQuestID;

		public DB_QUEST_DATA()
		{
			ID = ProtocolID.DB_QUEST_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uQuestID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uQuestID = Unpacker.Get_uint32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// A uint in hex needs at most eight digits: 4294967295 becomes "ffffffff" and 42
			// becomes "2a".
			p += uQuestID.ToString("x") + ",";
			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			// Same bracket skip as the other records: for "{},2a," p is cut to "2a," before
			// ParseUInt runs.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			if (!ParseUInt(ref p, ref uQuestID)) return false;
			return true;
		}
	}

	/// <summary>
	/// Record with no fields of its own. Its binary form is only the base members, and its text
	/// form is only the braced base text followed by a comma.
	/// </summary>
	public class DB_BKEVENT_DATA : ProtocolBase
	{
		public DB_BKEVENT_DATA()
		{
			ID = ProtocolID.DB_BKEVENT_DATA;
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
		/// Only consumes the base section; it returns true for empty input and for input not
		/// starting with '{', leaving p untouched in both cases.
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
	/// Record holding one uint XID, embedded singly in M2C_FinishAchievement.
	/// </summary>
	public class DB_ACHIEVEMENT_DATA : ProtocolBase
	{
		public uint XID;

		public DB_ACHIEVEMENT_DATA()
		{
			ID = ProtocolID.DB_ACHIEVEMENT_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(XID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			XID = Unpacker.Get_uint32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += XID.ToString("x") + ",";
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
			if (!ParseUInt(ref p, ref XID)) return false;
			return true;
		}
	}

	/// <summary>
	/// Record holding one uint uXID, embedded singly in M2C_FinishEventBook.
	/// </summary>
	public class DB_EVENTBOOK_DATA : ProtocolBase
	{
		public uint uXID;

		public DB_EVENTBOOK_DATA()
		{
			ID = ProtocolID.DB_EVENTBOOK_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uXID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uXID = Unpacker.Get_uint32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += uXID.ToString("x") + ",";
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
			if (!ParseUInt(ref p, ref uXID)) return false;
			return true;
		}
	}

	/// <summary>
	/// Sends one update_type byte; no values for it are defined in this code.
	/// </summary>
	public class C2M_UpdateQuest : ProtocolBase
	{
		public byte update_type;

		public C2M_UpdateQuest()
		{
			ID = ProtocolID.C2M_UpdateQuest;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(update_type);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			update_type = Unpacker.Get_byte();
		}
	}

	/// <summary>
	/// Returns an update_type byte followed by a quest-record array and an event-record array, read
	/// back in that order.
	/// </summary>
	public class M2C_UpdateQuest : ProtocolBase
	{
		public byte update_type;
		public DB_QUEST_DATA[] UpdateQuestData = new DB_QUEST_DATA[0];
		public DB_BKEVENT_DATA[] BKEventData = new DB_BKEVENT_DATA[0];

		public M2C_UpdateQuest()
		{
			ID = ProtocolID.M2C_UpdateQuest;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(update_type);
			packer.PackArray(UpdateQuestData);
			packer.PackArray(BKEventData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			update_type = Unpacker.Get_byte();
			UpdateQuestData = Unpacker.GetArray_ProtocolBase<DB_QUEST_DATA>();
			BKEventData = Unpacker.GetArray_ProtocolBase<DB_BKEVENT_DATA>();
		}
	}

	/// <summary>
	/// Carries only the base members and its ID.
	/// </summary>
	public class C2M_LoadQuestData : ProtocolBase
	{
		public C2M_LoadQuestData()
		{
			ID = ProtocolID.C2M_LoadQuestData;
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

	public class M2C_LoadQuestData : ProtocolBase
	{
		public DB_QUEST_DATA[] QuestDatas = new DB_QUEST_DATA[0];

		public M2C_LoadQuestData()
		{
			ID = ProtocolID.M2C_LoadQuestData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(QuestDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			QuestDatas = Unpacker.GetArray_ProtocolBase<DB_QUEST_DATA>();
		}
	}

	public class C2M_FinishQuest : ProtocolBase
	{
		public uint		uQuestID;

		public C2M_FinishQuest()
		{
			ID = ProtocolID.C2M_FinishQuest;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uQuestID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uQuestID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// The largest reply here, with seven fields; pRewardString is packed last, after all nested
	/// records and arrays.
	/// </summary>
	public class M2C_FinishQuest : ProtocolBase
	{
		public byte cResult;
		public M2C_AccResData accResData = new M2C_AccResData();
		public M2C_PointsData aPointsData = new M2C_PointsData();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];
		public DB_QUEST_DATA[] UpdateQuestData = new DB_QUEST_DATA[0];
		public DB_BKEVENT_DATA[] BKEventData = new DB_BKEVENT_DATA[0];
		/// <summary>
		/// Starts as string.Empty rather than null, so Pack_string always receives a string even
		/// when no reward text is set.
		/// </summary>
		public string pRewardString = string.Empty;

		public M2C_FinishQuest()
		{
			ID = ProtocolID.M2C_FinishQuest;
		}

		/// <summary>
		/// Values count up from 0: SUCCESS 0, NO_DATA 1, INVALID_DATA 2, MIS_MATCH 3, FULL_ITEM_BOX
		/// 4, NEXT_QUEST 5, NEXT_QUEST_NO_WND 6. Only the byte is sent.
		/// </summary>
		public enum RESULT : byte
		{
			SUCCESS = 0,
			NO_DATA,
			INVALID_DATA,
			MIS_MATCH,
			FULL_ITEM_BOX,
			NEXT_QUEST,
			NEXT_QUEST_NO_WND
		}

		/// <summary>
		/// Casts in both directions without checks; a received byte of 9 yields (RESULT)9, which
		/// matches no named member, so a switch on it needs a default case.
		/// </summary>
		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(aPointsData);
			packer.PackArray(UpdateItem);
			packer.PackArray(UpdateQuestData);
			packer.PackArray(BKEventData);
			packer.Pack_string(pRewardString);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			aPointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			UpdateQuestData = Unpacker.GetArray_ProtocolBase<DB_QUEST_DATA>();
			BKEventData = Unpacker.GetArray_ProtocolBase<DB_BKEVENT_DATA>();
			pRewardString = Unpacker.Get_string();
		}
	}

	public class C2M_FinishAchievement : ProtocolBase
	{
		public uint		XID;

		public C2M_FinishAchievement()
		{
			ID = ProtocolID.C2M_FinishAchievement;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(XID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			XID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Packs the result byte, account resources, the achievement record and the item array, in that
	/// order.
	/// </summary>
	public class M2C_FinishAchievement : ProtocolBase
	{
		public byte cResult;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_ACHIEVEMENT_DATA AchievementData = new DB_ACHIEVEMENT_DATA();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];

		public M2C_FinishAchievement()
		{
			ID = ProtocolID.M2C_FinishAchievement;
		}

		/// <summary>
		/// Shares the first five names and values (0 to 4) with M2C_FinishQuest.RESULT but is a
		/// separate type, so converting between them goes by number.
		/// </summary>
		public enum RESULT : byte
		{
			SUCCESS = 0,
			NO_DATA,
			INVALID_DATA,
			MIS_MATCH,
			FULL_ITEM_BOX
		}

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(AchievementData);
			packer.PackArray(UpdateItem);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			AchievementData = Unpacker.GetProtocolBase<DB_ACHIEVEMENT_DATA>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	/// <summary>
	/// Sends the event-book uXID as a single uint32.
	/// </summary>
	public class C2M_FinishEventBook : ProtocolBase
	{
		public uint		uXID;

		public C2M_FinishEventBook()
		{
			ID = ProtocolID.C2M_FinishEventBook;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uXID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uXID = Unpacker.Get_uint32();
		}
	}

	public class M2C_FinishEventBook : ProtocolBase
	{
		public byte cResult;
		public DB_EVENTBOOK_DATA UpdateEventBookData = new DB_EVENTBOOK_DATA();
		public DB_ITEM_DATA[] UpdateItem = new DB_ITEM_DATA[0];

		public M2C_FinishEventBook()
		{
			ID = ProtocolID.M2C_FinishEventBook;
		}

		/// <summary>
		/// Here SUCCESS is 0, ERROR 1, ITEMTYPE_ERR 2 and COMPLETE_VERIFY 3; the same byte means
		/// different things in different replies, so read cResult with the enum of the class that
		/// received it.
		/// </summary>
		public enum RESULT : byte
		{
			SUCCESS = 0,
			ERROR,
			ITEMTYPE_ERR,
			COMPLETE_VERIFY
		}

		public RESULT GetAndSetResult
		{
			get { return (RESULT)cResult; }
			set { cResult = (byte)value; }
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(UpdateEventBookData);
			packer.PackArray(UpdateItem);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			UpdateEventBookData = Unpacker.GetProtocolBase<DB_EVENTBOOK_DATA>();
			UpdateItem = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}
	}

	/// <summary>
	/// Sends a single uint32 uXID, like C2M_FinishEventBook but with its own ID.
	/// </summary>
	public class C2M_ClearFavorabilityQuest : ProtocolBase
	{
		public uint		uXID;

		public C2M_ClearFavorabilityQuest()
		{
			ID = ProtocolID.C2M_ClearFavorabilityQuest;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint32(uXID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uXID = Unpacker.Get_uint32();
		}
	}

	/// <summary>
	/// Its result byte has no enum. M2C_AccResData is packed last here, after the item array,
	/// whereas M2C_FinishQuest and M2C_FinishAchievement pack it right after the result byte.
	/// </summary>
	public class M2C_ClearFavorabilityQuest : ProtocolBase
	{
		public byte result;
		public DB_HERO_FEELING cHerofeeling = new DB_HERO_FEELING();
		public DB_ITEM_DATA[] cItemData = new DB_ITEM_DATA[0];
		public M2C_AccResData cAccResData = new M2C_AccResData();

		public M2C_ClearFavorabilityQuest()
		{
			ID = ProtocolID.M2C_ClearFavorabilityQuest;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(cHerofeeling);
			packer.PackArray(cItemData);
			packer.PackProtocolBase(cAccResData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			cHerofeeling = Unpacker.GetProtocolBase<DB_HERO_FEELING>();
			cItemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			cAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
		}
	}
}
