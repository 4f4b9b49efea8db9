using System;
using System.Collections.Generic;

namespace TELRELIN.Network
{
    /// <summary>
    /// Writes the members of a protocol as little-endian values. An array is its count (U32) and
    /// its elements; a nested protocol is its members without its ID.
    /// </summary>
    public struct BinaryPacker
    {
        List<byte> m_Buffer;

        List<byte> Buffer { get { return m_Buffer ?? (m_Buffer = new List<byte>()); } }

        public byte[] GetBuffer() { return Buffer.ToArray(); }

        public void PackU32(UInt32 value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_uint32(uint value) { PackU32(value); }
        public void Pack_int32(int value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_int64(long value) { Buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Pack_byte(byte value) { Buffer.Add(value); }
        public void Pack_boolean(bool value) { Buffer.Add(value ? (byte)1 : (byte)0); }

        public void PackProtocolBase(ProtocolBase protocol) { protocol.PackMembers(ref this); }

        public void PackArray(long[] values)
        {
            PackU32((uint)values.Length);
            foreach (long v in values) Pack_int64(v);
        }

        public void PackArray(uint[] values)
        {
            PackU32((uint)values.Length);
            foreach (uint v in values) Pack_uint32(v);
        }

        public void PackArray(ProtocolBase[] values)
        {
            PackU32((uint)values.Length);
            foreach (ProtocolBase v in values) PackProtocolBase(v);
        }
    }
}
