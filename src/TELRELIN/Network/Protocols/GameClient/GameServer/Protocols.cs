/*
 * Defines message types that each derive from ProtocolBase, stamp their own ProtocolID when
 * constructed, and hold public fields in two forms: a binary form written by BinaryPacker and read
 * by BinaryUnpacker, and a comma-separated text form built by DefaultToString and read by
 * DefaultParse. Every type follows the same path: DefaultPack optionally writes the ID, then
 * PackMembers writes the base members followed by the type's own fields, and the unpack and parse
 * methods walk the same fields in the same order. Several types nest others, DB_TRAINING_HERO
 * above all, so a change to a nested type's layout changes every message that embeds it.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer 
{
	/// <summary>
	/// 换天通知
	/// </summary>
	public class M2C_ChangeDay : ProtocolBase
	{
		/// <summary>
		/// The ID set here is what DefaultPack writes when packID is true; DefaultUnpack with
		/// unpackID true overwrites it with whatever the buffer's first four bytes hold, so a
		/// mismatched buffer can leave this object with another type's ID.
		/// </summary>
		public M2C_ChangeDay()
		{
			ID = ProtocolID.M2C_ChangeDay;
		}

		/// <summary>
		/// Builds a fresh packer on each call and stores the result in Data, replacing any earlier
		/// packing. With packID true the first four bytes are the ID as an unsigned 32-bit value;
		/// the reader must pass a matching unpackID, or those four bytes would be taken as the
		/// first member.
		/// </summary>
		public override void DefaultPack( bool packID )
		{
			BinaryPacker packer = new BinaryPacker();
			if( packID ) packer.PackU32( (UInt32)ID );

			// This type has no fields of its own, so the packed body after the optional ID is
			// exactly what ProtocolBase writes.
			this.PackMembers( ref packer );

			Data = packer.GetBuffer();
		}

		public override void PackMembers( ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
		}

		/// <summary>
		/// Mirrors DefaultPack: reads the optional ID, then the members, and stores the unpacker's
		/// final Index in UnpackedIndex so the position just past this message's bytes is kept on
		/// the object.
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
			if(unpackID) ID = (ProtocolID)unpacker.GetU32();
			
			this.UnpackMembers( ref unpacker );
			UnpackedIndex = unpacker.Index;
		}
		
		public override void UnpackMembers( ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
		}

		/// <summary>
		/// The text form begins with the base members wrapped in braces, or just "{}" when the base
		/// yields an empty string, and every piece ends in a comma; with no own fields the whole
		/// result here is that one piece, for example "{},".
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
		/// Reads the text that DefaultToString produced and consumes it from p as it goes, so the
		/// caller's string is left holding only what follows. An empty string counts as success and
		/// leaves every field unchanged.
		/// </summary>
		public override bool DefaultParse( ref string p )
		{
			if(p==string.Empty) return true;
			// The empty check above is what makes p[0] safe. Only text that opens with a brace
			// gets its base portion parsed; after the base parser consumes its part, everything up
			// to and including the first "}," is dropped, which steps past the closing brace
			// DefaultToString added.
			if( p[0] == '{' )
			{
				p = p.Substring( 1 );
				if(!base.DefaultParse(ref p)) return false;
				int find = p.IndexOf("},");
				if( find >= 0 )
				   p = p.Substring( find+2);
			}

			return true;
		}
	}
	
	/// <summary>
	/// Schedule record with an ID, a start and end time held as 64-bit values, and uCoinItem; it
	/// travels whole inside M2C_GetEventShopSchedule, and IsOpen tests a time value against its
	/// window.
	/// </summary>
	public class DB_EVENTSHOPSCHEDULE_DATA : ProtocolBase
    {
		public long	lID;
		/// <summary>
		/// IsOpen compares the ticks argument directly with lStartTime and lEndTime, so both times
		/// must be in the same unit as whatever value a caller passes there.
		/// </summary>
		public long	lStartTime;
		public long	lEndTime;
		public uint	uCoinItem;
	 
	    public DB_EVENTSHOPSCHEDULE_DATA()
	    {
			ID = ProtocolID.DB_EVENTSHOPSCHEDULE_DATA;
	    }
	    
	    /// <summary>
	    /// Same packing steps as every type in this file; only PackMembers differs between them.
	    /// </summary>
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    /// <summary>
	    /// Wire order is base members, lID, lStartTime, lEndTime, uCoinItem. UnpackMembers reads in
	    /// this exact order, so reordering or retyping a field on one side alone shifts every field
	    /// after it.
	    /// </summary>
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			packer.Pack_int64(lID);
			packer.Pack_int64(lStartTime);
			packer.Pack_int64(lEndTime);
			packer.Pack_uint32(uCoinItem);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			// Each Get call advances the unpacker, so these reads must stay in the same sequence
			// as the Pack calls above.
			lID = Unpacker.Get_int64();
			lStartTime = Unpacker.Get_int64();
			lEndTime = Unpacker.Get_int64();
			uCoinItem = Unpacker.Get_uint32();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			// Each number is written as lowercase hexadecimal with no prefix, so an lID of 255
			// appears as "ff,"; a negative long prints as its two's-complement hex, so -1 becomes
			// sixteen f characters.
			p += lID.ToString("x") + ",";
			p += lStartTime.ToString("x") + ",";
			p += lEndTime.ToString("x") + ",";
			p += uCoinItem.ToString("x") + ",";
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
			// Fields are read in the order DefaultToString wrote them; the first failure returns
			// false at once, leaving the fields parsed before it already assigned and the later
			// ones untouched.
			if (!ParseLong(ref p, ref lID)) return false;
			if (!ParseLong(ref p, ref lStartTime)) return false;
			if (!ParseLong(ref p, ref lEndTime)) return false;
			if (!ParseUInt(ref p, ref uCoinItem)) return false;
			return true;
	    }
		/// <summary>
		/// Half-open window: with lStartTime 100 and lEndTime 200, ticks of 100 and 199 give true
		/// while 99 and 200 give false. When lEndTime is not greater than lStartTime no value
		/// qualifies, so an all-zero record is never open.
		/// </summary>
		public bool IsOpen(long ticks)
		{
			return ticks >= lStartTime && ticks < lEndTime;
		}
    }
	

	
	public class M2C_GetEventShopSchedule : ProtocolBase
    {
		/// <summary>
		/// Starts as a fresh instance rather than null, so DefaultToString on a message that was
		/// never filled can call eventShopData.ToString() without a null reference.
		/// </summary>
		public DB_EVENTSHOPSCHEDULE_DATA eventShopData = new DB_EVENTSHOPSCHEDULE_DATA();
	 
	    public M2C_GetEventShopSchedule()
	    {
			ID = ProtocolID.M2C_GetEventShopSchedule;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			// The nested record is written through PackProtocolBase after the base members and
			// read back in UnpackMembers by GetProtocolBase.
			packer.PackProtocolBase(eventShopData);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			// The field is reassigned to the object returned here, so a reference a caller kept to
			// the earlier instance no longer reflects this message.
			eventShopData = Unpacker.GetProtocolBase<DB_EVENTSHOPSCHEDULE_DATA>();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			// The nested record's text gets its own pair of braces on top of whatever its ToString
			// returns; DefaultParse hands that piece to ParseProtocol.
			p += "{" + eventShopData.ToString() + "}" +",";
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
			// Because the argument is out, eventShopData is replaced by whatever ParseProtocol
			// assigns even when it returns false.
			if (!ParseProtocol<DB_EVENTSHOPSCHEDULE_DATA>(ref p, out eventShopData)) return false;
			return true;
	    }
    }

    /// <summary>
    /// Pairs lAID with an array of DB_HERO_DATA. The same record is nested in A2M_GetTrainingHero,
    /// M2C_GetTrainingHero and twice in TRAINING_CREATE_BATTLE, so its layout is shared by all of
    /// them.
    /// </summary>
    public class DB_TRAINING_HERO : ProtocolBase
    {
		public long		lAID;
		/// <summary>
		/// Starts as an empty array rather than null, so a new record has an array for
		/// ArrayToString and PackArray to work on.
		/// </summary>
		public DB_HERO_DATA[] cHeroDatas = new DB_HERO_DATA[0];
	 
	    public DB_TRAINING_HERO()
	    {
			ID = ProtocolID.DB_TRAINING_HERO;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			packer.Pack_int64(lAID);
			// The hero array follows lAID; UnpackMembers reads it back as DB_HERO_DATA elements
			// through GetArray_ProtocolBase.
			packer.PackArray(cHeroDatas);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			lAID = Unpacker.Get_int64();
			cHeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += lAID.ToString("x") + ",";
			// ArrayToString supplies the array's text followed by one comma; ParseArray in
			// DefaultParse must accept that same form for a round trip to work.
			p += ArrayToString(cHeroDatas) + ",";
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
			if (!ParseLong(ref p, ref lAID)) return false;
			if (!ParseArray<DB_HERO_DATA>(ref p, out cHeroDatas)) return false;
			return true;
	    }
    }

	
	public class C2M_GetTrainingHero : ProtocolBase
    {
		/// <summary>
		/// The only own field; the same challenger_ID also appears in M2A_GetTrainingHero and
		/// C2M_StartTrainingBattle.
		/// </summary>
		public long challenger_ID;
	 
	    public C2M_GetTrainingHero()
	    {
			ID = ProtocolID.C2M_GetTrainingHero;
	    }
	
		/// <summary>
		/// Byte-backed result codes counted from SUCCESS = 0, so UNFIND_DATA is 1 and any value
		/// converts to a byte without loss.
		/// </summary>
		public enum RESULT_TYPE : byte{
			SUCCESS = 0,
			UNFIND_DATA
		}
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			packer.Pack_int64(challenger_ID);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			challenger_ID = Unpacker.Get_int64();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			// A challenger_ID of 4096 is written as "1000,".
			p += challenger_ID.ToString("x") + ",";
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
			if (!ParseLong(ref p, ref challenger_ID)) return false;
			return true;
	    }
    }

	
	public class M2A_GetTrainingHero : ProtocolBase
    {
		public long		login_id;
		public long		challenger_ID;
	 
	    public M2A_GetTrainingHero()
	    {
			ID = ProtocolID.M2A_GetTrainingHero;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			// login_id precedes challenger_ID both on the wire and in text, so the body after the
			// base members is two longs in that order.
			packer.Pack_int64(login_id);
			packer.Pack_int64(challenger_ID);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			challenger_ID = Unpacker.Get_int64();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += login_id.ToString("x") + ",";
			p += challenger_ID.ToString("x") + ",";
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
			// Same order as DefaultToString: login_id first, then challenger_ID; a failure on the
			// first leaves the second unchanged.
			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseLong(ref p, ref challenger_ID)) return false;
			return true;
	    }
    }

	
	public class A2M_GetTrainingHero : ProtocolBase
    {
		public long		login_id;
		public bool		bHaveBattleTeam;
		/// <summary>
		/// Declared after bHaveBattleTeam, the nested record is nevertheless packed before it;
		/// pack, unpack, text and parse all use login_id, myTrainingHero, bHaveBattleTeam, and that
		/// order, not the declaration order, defines the layout.
		/// </summary>
		public DB_TRAINING_HERO myTrainingHero = new DB_TRAINING_HERO();
	 
	    public A2M_GetTrainingHero()
	    {
			ID = ProtocolID.A2M_GetTrainingHero;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.PackProtocolBase(myTrainingHero);
			packer.Pack_boolean(bHaveBattleTeam);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			// The nested record is replaced by the returned object before the flag is read,
			// matching the Pack order above.
			myTrainingHero = Unpacker.GetProtocolBase<DB_TRAINING_HERO>();
			bHaveBattleTeam = Unpacker.Get_boolean();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += login_id.ToString("x") + ",";
			p += "{" + myTrainingHero.ToString() + "}" +",";
			// The flag is written as "1" or "0" rather than true or false, and ParseBool reads it
			// back in DefaultParse.
			p += (bHaveBattleTeam?"1":"0") + ",";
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
			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseProtocol<DB_TRAINING_HERO>(ref p, out myTrainingHero)) return false;
			if (!ParseBool(ref p, ref bHaveBattleTeam)) return false;
			return true;
	    }
    }

	
	public class M2C_GetTrainingHero : ProtocolBase
    {
		public byte		cResult;
		public DB_TRAINING_HERO myTrainingHero = new DB_TRAINING_HERO();
	 
	    public M2C_GetTrainingHero()
	    {
			ID = ProtocolID.M2C_GetTrainingHero;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			// Here too the nested hero record comes before cResult even though cResult is declared
			// first, and UnpackMembers reads them in that same order.
			packer.PackProtocolBase(myTrainingHero);
			packer.Pack_byte(cResult);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			myTrainingHero = Unpacker.GetProtocolBase<DB_TRAINING_HERO>();
			cResult = Unpacker.Get_byte();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += "{" + myTrainingHero.ToString() + "}" +",";
			// cResult prints in hex, so a value of 10 becomes "a,".
			p += cResult.ToString("x") + ",";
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
			// The hero record must be parsed before cResult because DefaultToString wrote it
			// first.
			if (!ParseProtocol<DB_TRAINING_HERO>(ref p, out myTrainingHero)) return false;
			if (!ParseByte(ref p, ref cResult)) return false;
			return true;
	    }
    }

	
	public class C2M_SetTrainingHero : ProtocolBase
    {
		/// <summary>
		/// Empty by default rather than null, so printing or packing a message that was never
		/// filled has an array to work on.
		/// </summary>
		public long[] myTrainingHeroIDs = new long[0];
	 
	    public C2M_SetTrainingHero()
	    {
			ID = ProtocolID.C2M_SetTrainingHero;
	    }
	
		/// <summary>
		/// DATA_ERROR follows SUCCESS = 0 and so has the value 1.
		/// </summary>
		public enum RESULT_TYPE : byte{
			SUCCESS = 0,
			DATA_ERROR
		}
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			// The only own field; UnpackMembers reads it back with GetArray_int64, so the elements
			// must stay 64-bit on both ends.
			packer.PackArray(myTrainingHeroIDs);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			myTrainingHeroIDs = Unpacker.GetArray_int64();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += ArrayToString(myTrainingHeroIDs) + ",";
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
			if (!ParseArray(ref p, out myTrainingHeroIDs)) return false;
			return true;
	    }
    }

	
	public class M2C_SetTrainingHero : ProtocolBase
    {
		public byte		cResult;
	 
	    public M2C_SetTrainingHero()
	    {
			ID = ProtocolID.M2C_SetTrainingHero;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			// A single byte after the base members is the whole body of this message.
			packer.Pack_byte(cResult);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			cResult = Unpacker.Get_byte();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += cResult.ToString("x") + ",";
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
			if (!ParseByte(ref p, ref cResult)) return false;
			return true;
	    }
    }

	
	public class M2A_SetTrainingHero : ProtocolBase
    {
		public long		login_id;
		/// <summary>
		/// Carries full DB_HERO_DATA records, where C2M_SetTrainingHero carries only long IDs.
		/// </summary>
		public DB_HERO_DATA[] myTrainingHeroDatas = new DB_HERO_DATA[0];
	 
	    public M2A_SetTrainingHero()
	    {
			ID = ProtocolID.M2A_SetTrainingHero;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			// Packed after login_id and read back by GetArray_ProtocolBase in UnpackMembers.
			packer.PackArray(myTrainingHeroDatas);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			myTrainingHeroDatas = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += login_id.ToString("x") + ",";
			p += ArrayToString(myTrainingHeroDatas) + ",";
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
			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseArray<DB_HERO_DATA>(ref p, out myTrainingHeroDatas)) return false;
			return true;
	    }
    }

	
	public class A2M_SetTrainingHero : ProtocolBase
    {
		public long		login_id;
		public byte		cResult;
	 
	    public A2M_SetTrainingHero()
	    {
			ID = ProtocolID.A2M_SetTrainingHero;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			// login_id then cResult; the unpack, text and parse methods below keep this same
			// order.
			packer.Pack_int64(login_id);
			packer.Pack_byte(cResult);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			cResult = Unpacker.Get_byte();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += login_id.ToString("x") + ",";
			// A login_id of 255 and a cResult of 1 give "ff,1," after the braced base piece.
			p += cResult.ToString("x") + ",";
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
			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseByte(ref p, ref cResult)) return false;
			return true;
	    }
    }

	

	
	public class TRAINING_CREATE_BATTLE : ProtocolBase
    {
		/// <summary>
		/// Declared first but packed, printed and parsed last, after both sides' tech IDs and hero
		/// records.
		/// </summary>
		public int		nSeed;
		public uint[]	uMyTechDataIDs = new uint[0];
		public DB_TRAINING_HERO myTrainingHero = new DB_TRAINING_HERO();
		public uint[]	uEnemyTechDataIDs = new uint[0];
		public DB_TRAINING_HERO EnemyTrainingHero = new DB_TRAINING_HERO();
	 
	    public TRAINING_CREATE_BATTLE()
	    {
			ID = ProtocolID.TRAINING_CREATE_BATTLE;
	    }
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    /// <summary>
	    /// Layout: own tech IDs, own hero record, enemy tech IDs, enemy hero record, then nSeed.
	    /// Both sides use the same types, so exchanging a pair on one side only would still match
	    /// by type while putting each side's data into the other's fields.
	    /// </summary>
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			packer.PackArray(uMyTechDataIDs);
			packer.PackProtocolBase(myTrainingHero);
			packer.PackArray(uEnemyTechDataIDs);
			packer.PackProtocolBase(EnemyTrainingHero);
			packer.Pack_int32(nSeed);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			uMyTechDataIDs = Unpacker.GetArray_uint32();
			myTrainingHero = Unpacker.GetProtocolBase<DB_TRAINING_HERO>();
			uEnemyTechDataIDs = Unpacker.GetArray_uint32();
			EnemyTrainingHero = Unpacker.GetProtocolBase<DB_TRAINING_HERO>();
			// The seed is read last, after both nested records have been replaced by new objects
			// from the unpacker.
			nSeed = Unpacker.Get_int32();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += ArrayToString(uMyTechDataIDs) + ",";
			p += "{" + myTrainingHero.ToString() + "}" +",";
			p += ArrayToString(uEnemyTechDataIDs) + ",";
			p += "{" + EnemyTrainingHero.ToString() + "}" +",";
			// A negative seed prints as its two's-complement hex, so -1 becomes "ffffffff,".
			p += nSeed.ToString("x") + ",";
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
			// The parse follows the written order exactly; nSeed is parsed last because
			// DefaultToString put it last.
			if (!ParseArray(ref p, out uMyTechDataIDs)) return false;
			if (!ParseProtocol<DB_TRAINING_HERO>(ref p, out myTrainingHero)) return false;
			if (!ParseArray(ref p, out uEnemyTechDataIDs)) return false;
			if (!ParseProtocol<DB_TRAINING_HERO>(ref p, out EnemyTrainingHero)) return false;
			if (!ParseInt(ref p, ref nSeed)) return false;
			return true;
	    }
    }

	
	public class C2M_StartTrainingBattle : ProtocolBase
    {
		public long challenger_ID;
		public long[] myTrainingHeroIDs = new long[0];
	 
	    public C2M_StartTrainingBattle()
	    {
			ID = ProtocolID.C2M_StartTrainingBattle;
	    }

		/// <summary>
		/// Values count on from SUCCESS = 0, so DATA_ERROR is 1 and NO_TEAM is 2; inserting a new
		/// name before NO_TEAM would change its number.
		/// </summary>
		public enum RESULT_TYPE : byte{
			SUCCESS = 0,
			DATA_ERROR,
			NO_TEAM
		}
	    
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID) packer.PackU32((UInt32)ID);
	        this.PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
			base.PackMembers(ref packer);
			packer.Pack_int64(challenger_ID);
			// challenger_ID comes first, then the ID array in the same long[] form as
			// C2M_SetTrainingHero, read back by GetArray_int64.
			packer.PackArray(myTrainingHeroIDs);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID) ID = (ProtocolID)unpacker.GetU32();
	        this.UnpackMembers( ref unpacker );
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
			base.UnpackMembers(ref Unpacker);
			challenger_ID = Unpacker.Get_int64();
			myTrainingHeroIDs = Unpacker.GetArray_int64();
	    }
	
	    public override string DefaultToString()
	    {
	        string p = base.DefaultToString();
	        if( p != string.Empty )
	            p = "{" + p + "}" + ",";
	        else
	            p = "{}" + ",";

			p += challenger_ID.ToString("x") + ",";
			p += ArrayToString(myTrainingHeroIDs) + ",";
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
			// Whatever remains in p after the array is left for the caller; this method returns
			// true without examining it.
			if (!ParseLong(ref p, ref challenger_ID)) return false;
			if (!ParseArray(ref p, out myTrainingHeroIDs)) return false;
			return true;
	    }
    }
}
