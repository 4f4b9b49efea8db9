/*
 * Defines the billing messages exchanged with the game server. Each class tags itself with a
 * ProtocolID in its constructor. Where a class carries data, PackMembers writes its fields after
 * the base members and UnpackMembers reads them back in the same order. The record classes also
 * have a text form: DefaultToString writes the base part in braces with comma-terminated fields
 * after it, and DefaultParse reads that form back. M2C_InAppBilling and M2C_GetCHVIPBounsData nest
 * one whole ProtocolBase object, and M2C_GetSalePointData nests an array of them.
 */
using System;
using System.Collections.Generic;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Request with no fields of its own; pack, unpack and the text methods only delegate to the
	/// base or wrap its text.
	/// </summary>
	public class C2M_InAppBilling : ProtocolBase
	{
		public C2M_InAppBilling()
		{
			ID = ProtocolID.C2M_InAppBilling;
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
			// The base text goes in braces and a comma follows, so an empty base still yields
			// "{},". DefaultParse relies on that closing "}," to skip the base part.
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			return p;
		}

		public override bool DefaultParse(ref string p)
		{
			// An empty string succeeds without changing anything. Text not starting with '{' skips
			// the base part entirely and consumes nothing.
			if (p == string.Empty) return true;
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) return false;
				// After the base parse, p jumps to just past the first "}," found. If there is
				// none, p stays as the base parse left it.
				int find = p.IndexOf("},");
				if( find >= 0 )
					p = p.Substring( find+2 );
			}
			return true;
		}
	}

	public class M2C_InAppBilling : ProtocolBase
	{
		public bool bSuccess;
		public List<string> pToken = new List<string>();
		public M2C_PointsData pointsData = new M2C_PointsData();
		public int nAccPoints;

		public M2C_InAppBilling()
		{
			ID = ProtocolID.M2C_InAppBilling;
		}

		/// <summary>
		/// Wire order is boolean, string array, nested points message, then int32. UnpackMembers
		/// must read exactly this sequence or every later field is misread.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_boolean(bSuccess);
			// The list is turned into an array because the packer is handed an array.
			packer.PackArray(pToken.ToArray());
			packer.PackProtocolBase(pointsData);
			packer.Pack_int32(nAccPoints);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bSuccess = Unpacker.Get_boolean();
			// A new List is built from the unpacked array, so the list from the initializer is
			// replaced rather than appended to.
			pToken = new List<string>(Unpacker.GetArray_string());
			pointsData = Unpacker.GetProtocolBase<M2C_PointsData>();
			nAccPoints = Unpacker.Get_int32();
		}
	}

	/// <summary>
	/// Sets only its ID and overrides nothing else, so packing and unpacking are entirely the
	/// base's.
	/// </summary>
	public class C2M_JPBillingCheckConnect : ProtocolBase
	{
		public C2M_JPBillingCheckConnect()
		{
			ID = ProtocolID.C2M_JPBillingCheckConnect;
		}
	}

	public class M2C_JPBillingCheckConnect : ProtocolBase
	{
		public M2C_JPBillingCheckConnect()
		{
			ID = ProtocolID.M2C_JPBillingCheckConnect;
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

	public class M2C_GetPayingList : ProtocolBase
	{
		/// <summary>
		/// The two arrays are packed one after the other; nothing here checks that their lengths
		/// match.
		/// </summary>
		public string[] pSkus = new string[0];
		public int[] nPayCoins = new int[0];

		public M2C_GetPayingList()
		{
			ID = ProtocolID.M2C_GetPayingList;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(pSkus);
			packer.PackArray(nPayCoins);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pSkus = Unpacker.GetArray_string();
			nPayCoins = Unpacker.GetArray_int32();
		}
	}

	/// <summary>
	/// Record with no fields of its own; it is packed as an element of
	/// M2C_GetSalePointData.aSalePointDatas.
	/// </summary>
	public class DB_SALEPOINT_DATA : ProtocolBase
	{
		public DB_SALEPOINT_DATA()
		{
			ID = ProtocolID.DB_SALEPOINT_DATA;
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

	public class M2C_GetSalePointData : ProtocolBase
	{
		public DB_SALEPOINT_DATA[] aSalePointDatas = new DB_SALEPOINT_DATA[0];

		public M2C_GetSalePointData()
		{
			ID = ProtocolID.M2C_GetSalePointData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(aSalePointDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aSalePointDatas = Unpacker.GetArray_ProtocolBase<DB_SALEPOINT_DATA>();
		}
	}

	/// <summary>
	/// Record holding one int32, embedded whole in M2C_GetCHVIPBounsData.
	/// </summary>
	public class DB_CHVIPBOUNS_DATA : ProtocolBase
	{
		public int nMoneyTreeTimes;

		public DB_CHVIPBOUNS_DATA()
		{
			ID = ProtocolID.DB_CHVIPBOUNS_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nMoneyTreeTimes);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nMoneyTreeTimes = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			// The count is written in lowercase hex without a prefix. For example, 26 gives "1a,",
			// so with an empty base the full text is "{},1a,".
			p += nMoneyTreeTimes.ToString("x") + ",";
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
			// Runs after the base part is skipped. A false return from ParseInt fails the whole
			// parse.
			if (!ParseInt(ref p, ref nMoneyTreeTimes)) return false;
			return true;
		}
	}

	public class M2C_GetCHVIPBounsData : ProtocolBase
	{
		public DB_CHVIPBOUNS_DATA CHVIPBounsData = new DB_CHVIPBOUNS_DATA();

		public M2C_GetCHVIPBounsData()
		{
			ID = ProtocolID.M2C_GetCHVIPBounsData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(CHVIPBounsData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			CHVIPBounsData = Unpacker.GetProtocolBase<DB_CHVIPBOUNS_DATA>();
		}
	}
}
