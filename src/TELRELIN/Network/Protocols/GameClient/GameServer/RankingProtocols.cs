/*
 * Defines the ranking request and reply. The client sends C2M_GetRanking with one type byte.
 * M2C_GetRanking returns that byte, a string, two int ranks and two lists of RANKING_DATA. Each
 * class sets its ProtocolID in the constructor, then writes its own fields after the base members
 * and reads them back in the same order, so the pack and unpack method of a class must change
 * together. NetworkTask.PostPacket with a callback finds the reply by name: "C2M_GetRanking" minus
 * its first four characters gives "GetRanking", which becomes M2C_GetRanking.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class RANKING_DATA : ProtocolBase
	{
		public RANKING_DATA()
		{
			ID = ProtocolID.RANKING_DATA;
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
		/// With no fields of its own, the text is only the base part in braces plus a comma, or
		/// "{}," when the base writes nothing.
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
		/// Empty input succeeds with nothing read. A leading brace marks a base part: it is
		/// stripped and parsed by the base, and then p is cut after the first "},". Without a
		/// brace, nothing is consumed.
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

	public class C2M_GetRanking : ProtocolBase
	{
		public byte		eType;

		public C2M_GetRanking()
		{
			ID = ProtocolID.C2M_GetRanking;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(eType);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			eType = Unpacker.Get_byte();
		}
	}

	public class M2C_GetRanking : ProtocolBase
	{
		public byte		eType;
		public string	sChampionTalk = string.Empty;
		public int		iMyRank;
		public int		iMyGuildRank;
		public RANKING_DATA[] cRankingDatas = new RANKING_DATA[0];
		public RANKING_DATA[] cRankingGuildData = new RANKING_DATA[0];

		public M2C_GetRanking()
		{
			ID = ProtocolID.M2C_GetRanking;
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_byte(eType);
			packer.Pack_string(sChampionTalk);
			packer.Pack_int32(iMyRank);
			packer.Pack_int32(iMyGuildRank);
			packer.PackArray(cRankingDatas);
			packer.PackArray(cRankingGuildData);
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			eType = Unpacker.Get_byte();
			sChampionTalk = Unpacker.Get_string();
			iMyRank = Unpacker.Get_int32();
			iMyGuildRank = Unpacker.Get_int32();
			cRankingDatas = Unpacker.GetArray_ProtocolBase<RANKING_DATA>();
			cRankingGuildData = Unpacker.GetArray_ProtocolBase<RANKING_DATA>();
		}
	}
}
