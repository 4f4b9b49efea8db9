/*
 * Base for every message type. Subclasses override PackMembers and UnpackMembers to write and read
 * their fields in one matching order, and may override DefaultToString and DefaultParse to give a
 * text form. Pack and Unpack add a leading ID to the binary form; nested protocols and array
 * elements use the member methods alone, with no ID. The protected static helpers make up the text
 * encoding: each value becomes a token ending in a comma, and the parse helpers remove tokens from
 * the front of a string passed by ref.
 */
using System;
using System.Globalization;

namespace TELRELIN.Network
{
    /// <summary>
    /// Base of every protocol. Pack() puts the ID (U32) and the members into Data; Unpack() reads
    /// them back. ToString() writes the members as text ("{base}," then each value in hex and a
    /// comma, a nested protocol in braces, an array as its count and its elements), which Parse()
    /// reads back.
    /// </summary>
    public class ProtocolBase
    {
        public ProtocolID ID;
        /// <summary>
        /// Set only by DefaultPack. Unpack reads from its argument, not from this field.
        /// </summary>
        public byte[] Data;
        /// <summary>
        /// Bytes read by the last Unpack, the ID included. Anything past this offset in the input
        /// was not read.
        /// </summary>
        public int UnpackedIndex;

        public void Pack() { DefaultPack(true); }

        public void Unpack(byte[] data) { DefaultUnpack(data, true); }

        public override string ToString() { return DefaultToString(); }

        /// <summary>
        /// p is a local copy, so parsing does not change the caller's string.
        /// </summary>
        public bool Parse(string p) { return DefaultParse(ref p); }

        public virtual void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public virtual void PackMembers(ref BinaryPacker packer) { }

        public virtual void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // The ID is taken from the data as it is; it is not compared with the ID the
            // constructor set.
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            this.UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }

        public virtual void UnpackMembers(ref BinaryUnpacker Unpacker) { }

        public virtual string DefaultToString() { return string.Empty; }

        public virtual bool DefaultParse(ref string p) { return true; }

        protected static string ArrayToString(Array values)
        {
            // The count and the elements in hex, joined by commas, with no comma at the end:
            // uint[]{1, 26} gives "2,1,1a". Callers add the comma that ends the last token.
            string p = values.Length.ToString("x");
            foreach (object v in values) p += "," + ValueToString(v);
            return p;
        }

        /// <summary>A value as text: a protocol in braces, a bool as 1 or 0, a string escaped,
        /// a float or double as the hex of its bits, any other number in hex.</summary>
        protected static string ValueToString(object v)
        {
            if (v is ProtocolBase protocol) return "{" + protocol.ToString() + "}";
            if (v is bool b) return b ? "1" : "0";
            // EscapeDataString turns commas and braces into %2C, %7B and %7D, so an escaped string
            // holds no comma and its token can't split early.
            if (v is string s) return Uri.EscapeDataString(s);
            // Writing the bit pattern keeps the value exact: 1.0f becomes 3f800000.
            if (v is float f) return BitConverter.SingleToInt32Bits(f).ToString("x");
            if (v is double d) return BitConverter.DoubleToInt64Bits(d).ToString("x");
            // Negative numbers come out as two's-complement hex: -1 as an int gives ffffffff,
            // which ParseValue casts back to -1.
            return ((IFormattable)v).ToString("x", CultureInfo.InvariantCulture);
        }

        protected static bool ParseArray<T>(ref string p, out T[] values)
        {
            // On any failure values is left as an empty array, while p has already lost the tokens
            // read so far.
            values = new T[0];
            int count = 0;
            // A count token such as ffffffff reads as -1 and is rejected.
            if (!ParseInt(ref p, ref count) || count < 0) return false;
            T[] parsed = new T[count];
            for (int i = 0; i < count; i++)
            {
                object v;
                if (!ParseValue(ref p, typeof(T), out v)) return false;
                parsed[i] = (T)v;
            }
            values = parsed;
            return true;
        }

        protected static bool ParseProtocol<T>(ref string p, out T value) where T : ProtocolBase, new()
        {
            object v;
            bool ok = ParseValue(ref p, typeof(T), out v);
            // A failed parse hands back a new instance rather than null.
            value = ok ? (T)v : new T();
            return ok;
        }

        protected static bool ParseLong(ref string p, ref long value) { return Parse(ref p, ref value); }
        protected static bool ParseUInt(ref string p, ref uint value) { return Parse(ref p, ref value); }
        protected static bool ParseInt(ref string p, ref int value) { return Parse(ref p, ref value); }
        protected static bool ParseByte(ref string p, ref byte value) { return Parse(ref p, ref value); }
        protected static bool ParseBool(ref string p, ref bool value) { return Parse(ref p, ref value); }
        protected static bool ParseShort(ref string p, ref short value) { return Parse(ref p, ref value); }
        protected static bool ParseUShort(ref string p, ref ushort value) { return Parse(ref p, ref value); }
        protected static bool ParseULong(ref string p, ref ulong value) { return Parse(ref p, ref value); }
        protected static bool ParseFloat(ref string p, ref float value) { return Parse(ref p, ref value); }
        protected static bool ParseDouble(ref string p, ref double value) { return Parse(ref p, ref value); }
        protected static bool ParseString(ref string p, ref string value) { return Parse(ref p, ref value); }

        static bool Parse<T>(ref string p, ref T value)
        {
            object v;
            if (!ParseValue(ref p, typeof(T), out v)) return false;
            value = (T)v;
            return true;
        }

        /// <summary>Reads one value and the comma after it from the front of p.</summary>
        static bool ParseValue(ref string p, Type type, out object value)
        {
            value = null;
            if (typeof(ProtocolBase).IsAssignableFrom(type))
            {
                // A nested protocol must appear as { then its text then },. DB_ADVANTURE_DATA with
                // index 3 and time 31 appears as {{},3,1f,}. After the first brace is removed, its
                // own DefaultParse reads {},3,1f, and leaves }, to be checked and removed here.
                if (p.Length == 0 || p[0] != '{') return false;
                p = p.Substring(1);
                ProtocolBase protocol = (ProtocolBase)Activator.CreateInstance(type);
                if (!protocol.DefaultParse(ref p) || !p.StartsWith("},")) return false;
                p = p.Substring(2);
                value = protocol;
                return true;
            }
            int comma = p.IndexOf(',');
            // With no comma the last token is cut off, and p is left as it was.
            if (comma < 0) return false;
            string token = p.Substring(0, comma);
            p = p.Substring(comma + 1);
            if (type == typeof(string))
            {
                value = Uri.UnescapeDataString(token);
                return true;
            }
            ulong raw;
            // Every number goes through one hex parse into a ulong and is then narrowed by the
            // default unchecked casts, so short ffff becomes -1 and any nonzero token reads as
            // true. A type missing from the list below fails after its token has already been
            // removed.
            if (!ulong.TryParse(token, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out raw)) return false;
            if (type == typeof(bool)) value = raw != 0;
            else if (type == typeof(float)) value = BitConverter.Int32BitsToSingle((int)(uint)raw);
            else if (type == typeof(double)) value = BitConverter.Int64BitsToDouble((long)raw);
            else if (type == typeof(ulong)) value = raw;
            else if (type == typeof(short)) value = (short)(ushort)raw;
            else if (type == typeof(ushort)) value = (ushort)raw;
            else if (type == typeof(long)) value = (long)raw;
            else if (type == typeof(int)) value = (int)(uint)raw;
            else if (type == typeof(uint)) value = (uint)raw;
            else if (type == typeof(byte)) value = (byte)raw;
            else return false;
            return true;
        }
    }
}
