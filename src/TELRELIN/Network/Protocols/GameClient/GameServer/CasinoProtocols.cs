/*
 * Defines binary message classes for a casino feature. Each constructor sets its protocol ID.
 * PackMembers writes the base members first and then the class's own fields, and UnpackMembers
 * reads them back in the same order, so the two methods must always list fields identically.
 * DB_GAMBLER_DATA and DB_CASINO_HISTORY_DATA hold no fields of their own but also have a text form
 * through DefaultToString and DefaultParse. The C2M_ classes with an nStage carry one int32. Their
 * M2C_ counterparts start with a result byte and may nest those two records through
 * PackProtocolBase or PackArray.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Adds no fields to ProtocolBase, so its binary form is exactly the base members and its text
	/// form is the base text in braces followed by a comma.
	/// </summary>
	public class DB_GAMBLER_DATA : ProtocolBase
	{
		public DB_GAMBLER_DATA()
		{
			ID = ProtocolID.DB_GAMBLER_DATA;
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
		/// Wraps the base text as "{...},"; when the base yields an empty string the result is
		/// "{},", so the output starts with the brace that DefaultParse looks for.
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

		/// <summary>
		/// Consumes this record's text from the front of p and leaves the rest for whatever field
		/// the caller parses next. An empty p succeeds without changes, and text that does not
		/// start with '{' also succeeds and is left untouched.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// After the base parses, everything up to and including the first "}," is dropped;
				// for example, from "{},x," the leading brace is removed to give "},x,", and if
				// the base consumes nothing the find lands at 0 and p becomes "x,".
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			return true;
		}
	}

	/// <summary>
	/// Same shape as DB_GAMBLER_DATA: no fields of its own, so pack, unpack and the text round trip
	/// all defer to ProtocolBase; it is the element type of M2C_CasinoGetHistory.aHistoryDatas.
	/// </summary>
	public class DB_CASINO_HISTORY_DATA : ProtocolBase
	{
		public DB_CASINO_HISTORY_DATA()
		{
			ID = ProtocolID.DB_CASINO_HISTORY_DATA;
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
	/// Has no fields of its own, so packing writes only what ProtocolBase.PackMembers writes.
	/// </summary>
	public class C2M_GetCasinoGamblerData : ProtocolBase
	{
		public C2M_GetCasinoGamblerData()
		{
			ID = ProtocolID.C2M_GetCasinoGamblerData;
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

	public class M2C_GetCasinoGamblerData : ProtocolBase
	{
		/// <summary>
		/// Single result byte written right after the base members; a receiver reads it with
		/// Get_byte at the same position.
		/// </summary>
		public byte		cResult;

		public M2C_GetCasinoGamblerData()
		{
			ID = ProtocolID.M2C_GetCasinoGamblerData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Reading more or fewer bytes here than PackMembers wrote would shift every later read
			// from the same unpacker.
			cResult = Unpacker.Get_byte();
		}
	}

	public class C2M_CasinoGetHistory : ProtocolBase
	{
		public C2M_CasinoGetHistory()
		{
			ID = ProtocolID.C2M_CasinoGetHistory;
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

	public class M2C_CasinoGetHistory : ProtocolBase
	{
		public byte		result;
		/// <summary>
		/// Starts as an empty array rather than null, so packing a freshly built message writes an
		/// empty list; UnpackMembers replaces it with the array read from the stream.
		/// </summary>
		public DB_CASINO_HISTORY_DATA[] aHistoryDatas = new DB_CASINO_HISTORY_DATA[0];

		public M2C_CasinoGetHistory()
		{
			ID = ProtocolID.M2C_CasinoGetHistory;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			// The result byte precedes the array and UnpackMembers reads them in that order;
			// swapping either side would misread the stream.
			packer.PackArray(aHistoryDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			// Each element is built as a DB_CASINO_HISTORY_DATA by the generic reader, so the
			// element type here must match what the sender packed.
			aHistoryDatas = Unpacker.GetArray_ProtocolBase<DB_CASINO_HISTORY_DATA>();
		}
	}

	public class C2M_SignCasinoKnockout : ProtocolBase
	{
		/// <summary>
		/// Stage number sent as a signed 32-bit integer; each C2M_ casino class below that has
		/// nStage uses this same single-field layout.
		/// </summary>
		public int		nStage;

		public C2M_SignCasinoKnockout()
		{
			ID = ProtocolID.C2M_SignCasinoKnockout;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nStage);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nStage = Unpacker.Get_int32();
		}
	}

	public class M2C_SignCasinoKnockout : ProtocolBase
	{
		public byte		result;
		/// <summary>
		/// Default-constructed so PackProtocolBase has an object to write even if the sender sets
		/// only the result; unpacking replaces this instance with a new one.
		/// </summary>
		public DB_GAMBLER_DATA playerGamblerData = new DB_GAMBLER_DATA();

		public M2C_SignCasinoKnockout()
		{
			ID = ProtocolID.M2C_SignCasinoKnockout;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			// The nested record is written after the result byte, so a receiver must read the byte
			// before calling GetProtocolBase.
			packer.PackProtocolBase(playerGamblerData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			playerGamblerData = Unpacker.GetProtocolBase<DB_GAMBLER_DATA>();
		}
	}

	public class C2M_GetBetFighterData : ProtocolBase
	{
		public int		nStage;

		public C2M_GetBetFighterData()
		{
			ID = ProtocolID.C2M_GetBetFighterData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nStage);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nStage = Unpacker.Get_int32();
		}
	}

	public class M2C_GetBetFighterData : ProtocolBase
	{
		public byte		result;

		public M2C_GetBetFighterData()
		{
			ID = ProtocolID.M2C_GetBetFighterData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
		}
	}

	public class C2M_GamblerBetEntrant : ProtocolBase
	{
		public int		nStage;

		public C2M_GamblerBetEntrant()
		{
			ID = ProtocolID.C2M_GamblerBetEntrant;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nStage);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nStage = Unpacker.Get_int32();
		}
	}

	public class M2C_GamblerBetEntrant : ProtocolBase
	{
		public byte		result;
		public DB_GAMBLER_DATA playerGamblerData = new DB_GAMBLER_DATA();
		/// <summary>
		/// Second nested record; its type is itself a message class, embedded here through
		/// PackProtocolBase like a plain record.
		/// </summary>
		public M2C_AccResData accResData = new M2C_AccResData();

		public M2C_GamblerBetEntrant()
		{
			ID = ProtocolID.M2C_GamblerBetEntrant;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.PackProtocolBase(playerGamblerData);
			// Wire order is result byte, gambler record, then the resource record; UnpackMembers
			// mirrors it exactly.
			packer.PackProtocolBase(accResData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			playerGamblerData = Unpacker.GetProtocolBase<DB_GAMBLER_DATA>();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
		}
	}

	public class C2M_GamblerGetReviewData : ProtocolBase
	{
		public int		nStage;

		public C2M_GamblerGetReviewData()
		{
			ID = ProtocolID.C2M_GamblerGetReviewData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nStage);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nStage = Unpacker.Get_int32();
		}
	}

	public class M2C_GamblerGetReviewData : ProtocolBase
	{
		public byte		result;

		public M2C_GamblerGetReviewData()
		{
			ID = ProtocolID.M2C_GamblerGetReviewData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
		}
	}

	public class C2M_GamblerGetResult : ProtocolBase
	{
		public int		nStage;

		public C2M_GamblerGetResult()
		{
			ID = ProtocolID.C2M_GamblerGetResult;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nStage);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nStage = Unpacker.Get_int32();
		}
	}

	public class M2C_GamblerGetResult : ProtocolBase
	{
		public byte		result;

		public M2C_GamblerGetResult()
		{
			ID = ProtocolID.M2C_GamblerGetResult;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
		}
	}

	public class C2M_GamblerGetReward : ProtocolBase
	{
		public int		nStage;

		public C2M_GamblerGetReward()
		{
			ID = ProtocolID.C2M_GamblerGetReward;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nStage);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nStage = Unpacker.Get_int32();
		}
	}

	public class M2C_GamblerGetReward : ProtocolBase
	{
		public byte		result;
		/// <summary>
		/// Signed 32-bit amount placed between the result byte and the two nested records.
		/// </summary>
		public int		reward;
		public DB_GAMBLER_DATA playerGamblerData = new DB_GAMBLER_DATA();
		public M2C_AccResData aAccResData = new M2C_AccResData();

		public M2C_GamblerGetReward()
		{
			ID = ProtocolID.M2C_GamblerGetReward;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(result);
			packer.Pack_int32(reward);
			packer.PackProtocolBase(playerGamblerData);
			packer.PackProtocolBase(aAccResData);
		}

		/// <summary>
		/// Reads in the exact packing order: result byte, reward int32, then the gambler record and
		/// the resource record.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			result = Unpacker.Get_byte();
			reward = Unpacker.Get_int32();
			playerGamblerData = Unpacker.GetProtocolBase<DB_GAMBLER_DATA>();
			aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>();
		}
	}
}
