/*
 * Defines the peach tree and money tree messages. DB_PEACH_CLIENT_DATA holds a single water count
 * and is the record that several replies return, either alone or after a result byte. The requests
 * have no fields, so each sends only its protocol ID and base members. NetworkTask.PostPacket
 * pairs each request with its reply by name, for example C2M_PeachTreeGetWater with
 * M2C_PeachTreeGetWater. The money tree replies carry either an enable flag with the tech list, or
 * a result with an account resource record and a guild member record.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// The only field is nWaterCount, a signed value written as int32 in binary and as hex in text.
	/// </summary>
	public class DB_PEACH_CLIENT_DATA : ProtocolBase
	{
		public int		nWaterCount;

		public DB_PEACH_CLIENT_DATA()
		{
			ID = ProtocolID.DB_PEACH_CLIENT_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nWaterCount);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nWaterCount = Unpacker.Get_int32();
		}

		/// <summary>
		/// A water count of 12 is written "c,", so with an empty base the whole text is "{},c,".
		/// </summary>
		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += nWaterCount.ToString("x") + ",";
			return p;
		}

		/// <summary>
		/// Empty input leaves nWaterCount as it was and returns true. A braced base part is parsed
		/// and then skipped through the first "},", after which the one field is parsed.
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
			if (!ParseInt(ref p, ref nWaterCount)) return false;
			return true;
		}
	}

	/// <summary>
	/// Sends the peach record as a nested object; on read, PeachClientData is replaced by the
	/// unpacked record.
	/// </summary>
	public class M2C_LoadPeachClientData : ProtocolBase
	{
		public DB_PEACH_CLIENT_DATA PeachClientData = new DB_PEACH_CLIENT_DATA();

		public M2C_LoadPeachClientData()
		{
			ID = ProtocolID.M2C_LoadPeachClientData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(PeachClientData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			PeachClientData = Unpacker.GetProtocolBase<DB_PEACH_CLIENT_DATA>();
		}
	}

	/// <summary>
	/// Update request with no fields; its reply, M2C_UpdatePeachClientData, carries a peach record.
	/// </summary>
	public class C2M_UpdatePeachClientData : ProtocolBase
	{
		public C2M_UpdatePeachClientData()
		{
			ID = ProtocolID.C2M_UpdatePeachClientData;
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

	public class M2C_UpdatePeachClientData : ProtocolBase
	{
		public DB_PEACH_CLIENT_DATA PeachClientData = new DB_PEACH_CLIENT_DATA();

		public M2C_UpdatePeachClientData()
		{
			ID = ProtocolID.M2C_UpdatePeachClientData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackProtocolBase(PeachClientData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			PeachClientData = Unpacker.GetProtocolBase<DB_PEACH_CLIENT_DATA>();
		}
	}

	public class C2M_PeachTreeGetWater : ProtocolBase
	{
		public C2M_PeachTreeGetWater()
		{
			ID = ProtocolID.C2M_PeachTreeGetWater;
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
	/// Result byte first, then the peach record; M2C_PeachTreeEvent uses the same layout.
	/// </summary>
	public class M2C_PeachTreeGetWater : ProtocolBase
	{
		public byte		cResult;
		public DB_PEACH_CLIENT_DATA PeachClientData = new DB_PEACH_CLIENT_DATA();

		public M2C_PeachTreeGetWater()
		{
			ID = ProtocolID.M2C_PeachTreeGetWater;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(PeachClientData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			PeachClientData = Unpacker.GetProtocolBase<DB_PEACH_CLIENT_DATA>();
		}
	}

	public class C2M_PeachTreeGetItem : ProtocolBase
	{
		public C2M_PeachTreeGetItem()
		{
			ID = ProtocolID.C2M_PeachTreeGetItem;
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
	/// This reply carries only a result byte, named aResult, and no peach record.
	/// </summary>
	public class M2C_PeachTreeGetItem : ProtocolBase
	{
		public byte		aResult;

		public M2C_PeachTreeGetItem()
		{
			ID = ProtocolID.M2C_PeachTreeGetItem;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
		}
	}

	public class C2M_PeachTreeEvent : ProtocolBase
	{
		public C2M_PeachTreeEvent()
		{
			ID = ProtocolID.C2M_PeachTreeEvent;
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

	public class M2C_PeachTreeEvent : ProtocolBase
	{
		public byte		cResult;
		public DB_PEACH_CLIENT_DATA PeachClientData = new DB_PEACH_CLIENT_DATA();

		public M2C_PeachTreeEvent()
		{
			ID = ProtocolID.M2C_PeachTreeEvent;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(cResult);
			packer.PackProtocolBase(PeachClientData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
			PeachClientData = Unpacker.GetProtocolBase<DB_PEACH_CLIENT_DATA>();
		}
	}

	public class C2M_EnablePlayMoneyTree : ProtocolBase
	{
		public C2M_EnablePlayMoneyTree()
		{
			ID = ProtocolID.C2M_EnablePlayMoneyTree;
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
	/// Written as a boolean followed by the tech list; Pack_boolean and Get_boolean must stay
	/// paired at this position.
	/// </summary>
	public class M2C_EnablePlayMoneyTree : ProtocolBase
	{
		public bool		bEnable;
		public DB_TECH_DATA[] allTechData = new DB_TECH_DATA[0];

		public M2C_EnablePlayMoneyTree()
		{
			ID = ProtocolID.M2C_EnablePlayMoneyTree;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_boolean(bEnable);
			packer.PackArray(allTechData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			bEnable = Unpacker.Get_boolean();
			allTechData = Unpacker.GetArray_ProtocolBase<DB_TECH_DATA>();
		}
	}

	/// <summary>
	/// Request with no fields, paired by name with M2C_PlayMoneyTree.
	/// </summary>
	public class C2M_PlayMoneyTree : ProtocolBase
	{
		public C2M_PlayMoneyTree()
		{
			ID = ProtocolID.C2M_PlayMoneyTree;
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
	/// Wire order is the result byte, the account resource record, then the guild member record. On
	/// unpack, both records are replaced by new ones.
	/// </summary>
	public class M2C_PlayMoneyTree : ProtocolBase
	{
		public byte		aResult;
		public M2C_AccResData accResData = new M2C_AccResData();
		public DB_GUILD_MEMBER_DATA memberObj = new DB_GUILD_MEMBER_DATA();

		public M2C_PlayMoneyTree()
		{
			ID = ProtocolID.M2C_PlayMoneyTree;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(aResult);
			packer.PackProtocolBase(accResData);
			packer.PackProtocolBase(memberObj);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aResult = Unpacker.Get_byte();
			accResData = Unpacker.GetProtocolBase<M2C_AccResData>();
			memberObj = Unpacker.GetProtocolBase<DB_GUILD_MEMBER_DATA>();
		}
	}
}
