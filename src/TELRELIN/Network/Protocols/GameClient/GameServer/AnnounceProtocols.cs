/*
 * Declares the announcement and marquee messages and the records they carry. Constructors set the
 * ID, and PackMembers/UnpackMembers handle the fields base-first in one shared order. Replies
 * carry their records as counted arrays.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Has no fields of its own and adds no bytes. An array of N announcements is only its 4-byte
	/// count, and unpacking it builds N empty instances.
	/// </summary>
	public class DB_ANNOUNCE_DATA : ProtocolBase
	{
		public DB_ANNOUNCE_DATA()
		{
			ID = ProtocolID.DB_ANNOUNCE_DATA;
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
		/// Gives "{}," for every instance, since the base text is empty and there are no fields.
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

	public class M2C_LoadAnnounces : ProtocolBase
	{
		public DB_ANNOUNCE_DATA[] aAnnounces = new DB_ANNOUNCE_DATA[0];

		public M2C_LoadAnnounces()
		{
			ID = ProtocolID.M2C_LoadAnnounces;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(aAnnounces);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			aAnnounces = Unpacker.GetArray_ProtocolBase<DB_ANNOUNCE_DATA>();
		}
	}

	public class DB_MARQUEE_DATA : ProtocolBase
	{
		public long lUniqID;
		/// <summary>
		/// Starts empty. A null message would still pack as a zero-length string.
		/// </summary>
		public string pMsg = string.Empty;

		public DB_MARQUEE_DATA()
		{
			ID = ProtocolID.DB_MARQUEE_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lUniqID);
			packer.Pack_string(pMsg);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lUniqID = Unpacker.Get_int64();
			pMsg = Unpacker.Get_string();
		}

		/// <summary>
		/// The text form holds neither lUniqID nor pMsg: it is "{}," whatever the fields hold, and
		/// DefaultParse leaves both unchanged.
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

	public class C2M_GetMarqueeData : ProtocolBase
	{
		public long lUniqID;

		public C2M_GetMarqueeData()
		{
			ID = ProtocolID.C2M_GetMarqueeData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Packed with Pack, this request is 12 bytes: the ID, then the 8-byte lUniqID.
			packer.Pack_int64(lUniqID);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lUniqID = Unpacker.Get_int64();
		}
	}

	public class M2C_GetMarqueeData : ProtocolBase
	{
		public DB_MARQUEE_DATA[] MaeqeeDatas = new DB_MARQUEE_DATA[0];

		public M2C_GetMarqueeData()
		{
			ID = ProtocolID.M2C_GetMarqueeData;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(MaeqeeDatas);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Each element is an 8-byte ID followed by a counted UTF-8 string. Elements vary in
			// length, so they must be read in order.
			MaeqeeDatas = Unpacker.GetArray_ProtocolBase<DB_MARQUEE_DATA>();
		}
	}
}
