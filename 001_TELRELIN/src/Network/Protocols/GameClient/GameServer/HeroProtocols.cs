using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class DB_HERO_DATA : ProtocolBase
	{
		public long		lUniqID;
		public uint		uXID;
		public int		nLevel;

		public DB_HERO_DATA()
		{
			ID = ProtocolID.DB_HERO_DATA;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lUniqID);
			packer.Pack_uint32(uXID);
			packer.Pack_int32(nLevel);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lUniqID = Unpacker.Get_int64();
			uXID = Unpacker.Get_uint32();
			nLevel = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string p = base.DefaultToString();
			if( p != string.Empty )
				p = "{" + p + "}" + ",";
			else
				p = "{}" + ",";

			p += lUniqID.ToString("x") + ",";
			p += uXID.ToString("x") + ",";
			p += nLevel.ToString("x") + ",";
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
			if (!ParseLong(ref p, ref lUniqID)) return false;
			if (!ParseUInt(ref p, ref uXID)) return false;
			if (!ParseInt(ref p, ref nLevel)) return false;
			return true;
		}
	}
}
