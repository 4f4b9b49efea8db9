/*
 * Builds a byte message by appending every field to one growing list. The typed Pack methods
 * append the bytes BitConverter gives for each value. Strings and arrays get a U32 count in front,
 * and a nested protocol appends its fields through its own PackMembers. ProtocolBase.DefaultPack
 * creates one packer, passes it by ref through PackMembers, then takes the bytes with GetBuffer.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TELRELIN.Network
{
    /// <summary>
    /// Writes the members of a protocol as little-endian values. A string is its UTF-8 length
    /// (U32) and bytes; an array is its count (U32) and its elements; a nested protocol is its
    /// members without its ID.
    /// </summary>
    public struct BinaryPacker
    {
        /// <summary>
        /// Created on the first write by Buffer, so a default packer works. The packer must be
        /// passed by ref: a by-value copy taken before the first write would build a list of its
        /// own.
        /// </summary>
        List<byte> m_Buffer;

        List<byte> Buffer { get { return m_Buffer ?? (m_Buffer = new List<byte>()); } }

        /// <summary>
        /// Returns a new array, so packing more afterwards doesn't change an array already handed
        /// out.
        /// </summary>
        public byte[] GetBuffer() { return Buffer.ToArray(); }

        public void PackU32(UInt32 value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_uint32(uint value) { PackU32(value); }
        public void Pack_int32(int value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_int16(short value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_uint16(ushort value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_int64(long value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_uint64(ulong value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_float(float value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_double(double value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_byte(byte value) { Buffer.Add(value); }
        public void Pack_boolean(bool value) { Buffer.Add(value ? (byte)1 : (byte)0); }

        public void Pack_string(string value)
        {
            // A null string is written like an empty one, as a count of zero. The count is of
            // UTF-8 bytes, not characters: "é" gives count 2 and two bytes.
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            PackU32((uint)bytes.Length);
            Buffer.AddRange(bytes);
        }

        /// <summary>
        /// Passes this packer by ref, so the nested fields land in the same buffer. No ID is
        /// written for them.
        /// </summary>
        public void PackProtocolBase(ProtocolBase protocol) { protocol.PackMembers(ref this); }

        /// <summary>An array of numbers, bools, strings or protocols.</summary>
        public void PackArray(Array values)
        {
            PackU32((uint)values.Length);
            foreach (object v in values)
            {
                // ProtocolBase is tested first, and every other case must match the element's
                // exact type. An enum, char, sbyte or null element falls to default and throws,
                // after the count and the earlier elements are already in the buffer.
                switch (v)
                {
                    case ProtocolBase p: PackProtocolBase(p); break;
                    case string s: Pack_string(s); break;
                    case bool b: Pack_boolean(b); break;
                    case byte b: Pack_byte(b); break;
                    case short s: Pack_int16(s); break;
                    case ushort u: Pack_uint16(u); break;
                    case int i: Pack_int32(i); break;
                    case uint u: Pack_uint32(u); break;
                    case long l: Pack_int64(l); break;
                    case ulong u: Pack_uint64(u); break;
                    case float f: Pack_float(f); break;
                    case double d: Pack_double(d); break;
                    default: throw new ArgumentException("cannot pack " + v);
                }
            }
        }
    }
}
