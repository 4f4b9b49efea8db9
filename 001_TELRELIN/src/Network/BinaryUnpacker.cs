using System;

namespace TELRELIN.Network
{
    /// <summary>
    /// Reads what <see cref="BinaryPacker"/> writes, from <see cref="Index"/> on.
    /// </summary>
    public struct BinaryUnpacker
    {
        readonly byte[] m_Data;
        public int Index;

        public BinaryUnpacker(byte[] data)
        {
            m_Data = data;
            Index = 0;
        }

        byte[] Take(int count)
        {
            if (Index + count > m_Data.Length) throw new IndexOutOfRangeException("packet too short");
            int at = Index;
            Index += count;
            return new ArraySegment<byte>(m_Data, at, count).ToArray();
        }

        public UInt32 GetU32() { return BitConverter.ToUInt32(Take(4), 0); }
        public uint Get_uint32() { return GetU32(); }
        public int Get_int32() { return BitConverter.ToInt32(Take(4), 0); }
        public long Get_int64() { return BitConverter.ToInt64(Take(8), 0); }
        public byte Get_byte() { return Take(1)[0]; }
        public bool Get_boolean() { return Take(1)[0] != 0; }

        public T GetProtocolBase<T>() where T : ProtocolBase, new()
        {
            T protocol = new T();
            protocol.UnpackMembers(ref this);
            return protocol;
        }

        public long[] GetArray_int64()
        {
            long[] values = new long[GetU32()];
            for (int i = 0; i < values.Length; i++) values[i] = Get_int64();
            return values;
        }

        public uint[] GetArray_uint32()
        {
            uint[] values = new uint[GetU32()];
            for (int i = 0; i < values.Length; i++) values[i] = Get_uint32();
            return values;
        }

        public T[] GetArray_ProtocolBase<T>() where T : ProtocolBase, new()
        {
            T[] values = new T[GetU32()];
            for (int i = 0; i < values.Length; i++) values[i] = GetProtocolBase<T>();
            return values;
        }
    }
}
