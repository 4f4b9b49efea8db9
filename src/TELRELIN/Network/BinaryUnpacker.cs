/*
 * Reads fields back in the order a packer wrote them, using a cursor, Index, into a fixed byte
 * array; each Get call moves the cursor past the bytes it reads. Strings and arrays read their U32
 * count first. A nested protocol is created with new and fills itself through UnpackMembers, which
 * gets this unpacker by ref so that it moves the caller's cursor. Reading past the end throws
 * IndexOutOfRangeException.
 */
using System;
using System.Text;

namespace TELRELIN.Network
{
    /// <summary>
    /// Reads what <see cref="BinaryPacker"/> writes, from <see cref="Index"/> on.
    /// </summary>
    public struct BinaryUnpacker
    {
        readonly byte[] m_Data;
        /// <summary>
        /// Public so that DefaultUnpack can record how many bytes were read. After a 13-byte
        /// message is read in full it is 13.
        /// </summary>
        public int Index;

        public BinaryUnpacker(byte[] data)
        {
            m_Data = data;
            Index = 0;
        }

        byte[] Take(int count)
        {
            // The check runs before Index moves, so a failed read leaves the cursor where it was.
            // A string count above int.MaxValue turns negative in Get_string's unchecked cast and
            // is rejected here.
            if (count < 0 || Index + count > m_Data.Length) throw new IndexOutOfRangeException("packet too short");
            int at = Index;
            Index += count;
            return new ArraySegment<byte>(m_Data, at, count).ToArray();
        }

        public UInt32 GetU32() { return BitConverter.ToUInt32(Take(4), 0); }
        public uint Get_uint32() { return GetU32(); }
        public int Get_int32() { return BitConverter.ToInt32(Take(4), 0); }
        public short Get_int16() { return BitConverter.ToInt16(Take(2), 0); }
        public ushort Get_uint16() { return BitConverter.ToUInt16(Take(2), 0); }
        public long Get_int64() { return BitConverter.ToInt64(Take(8), 0); }
        public ulong Get_uint64() { return BitConverter.ToUInt64(Take(8), 0); }
        public float Get_float() { return BitConverter.ToSingle(Take(4), 0); }
        public double Get_double() { return BitConverter.ToDouble(Take(8), 0); }
        public byte Get_byte() { return Take(1)[0]; }
        public bool Get_boolean() { return Take(1)[0] != 0; }
        /// <summary>
        /// The 4-byte count is read before the text, so if the text is cut short the cursor stays
        /// just past the count. A count of 2 followed by the bytes of "hi" returns "hi" and moves
        /// Index by 6.
        /// </summary>
        public string Get_string() { return Encoding.UTF8.GetString(Take((int)GetU32())); }

        public T GetProtocolBase<T>() where T : ProtocolBase, new()
        {
            // No ID is read from the data, so the nested protocol keeps whatever ID new T() set.
            T protocol = new T();
            protocol.UnpackMembers(ref this);
            return protocol;
        }

        public byte[] GetArray_byte() { return GetArray<byte>(); }
        public short[] GetArray_int16() { return GetArray<short>(); }
        public ushort[] GetArray_uint16() { return GetArray<ushort>(); }
        public int[] GetArray_int32() { return GetArray<int>(); }
        public uint[] GetArray_uint32() { return GetArray<uint>(); }
        public long[] GetArray_int64() { return GetArray<long>(); }
        public ulong[] GetArray_uint64() { return GetArray<ulong>(); }
        public float[] GetArray_float() { return GetArray<float>(); }
        public double[] GetArray_double() { return GetArray<double>(); }
        public bool[] GetArray_boolean() { return GetArray<bool>(); }
        public string[] GetArray_string() { return GetArray<string>(); }
        public T[] GetArray_ProtocolBase<T>() where T : ProtocolBase, new() { return GetArray<T>(); }

        T[] GetArray<T>()
        {
            // The array is sized from the count before any element is read. A count of 0 returns
            // an empty array and reads nothing more.
            T[] values = new T[GetU32()];
            for (int i = 0; i < values.Length; i++) values[i] = (T)GetValue(typeof(T));
            return values;
        }

        object GetValue(Type type)
        {
            // Protocols are tested first because their type code is Object. CreateInstance needs a
            // public parameterless constructor.
            if (typeof(ProtocolBase).IsAssignableFrom(type))
            {
                ProtocolBase protocol = (ProtocolBase)Activator.CreateInstance(type);
                protocol.UnpackMembers(ref this);
                return protocol;
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.String: return Get_string();
                case TypeCode.Boolean: return Get_boolean();
                case TypeCode.Byte: return Get_byte();
                case TypeCode.Int16: return Get_int16();
                case TypeCode.UInt16: return Get_uint16();
                case TypeCode.Int32: return Get_int32();
                case TypeCode.UInt32: return Get_uint32();
                case TypeCode.Int64: return Get_int64();
                case TypeCode.UInt64: return Get_uint64();
                case TypeCode.Single: return Get_float();
                case TypeCode.Double: return Get_double();
                default: throw new ArgumentException("cannot unpack " + type);
            }
        }
    }
}
