using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Net;

namespace Core.IO
{
    /// <summary>
    /// 可增长的字节缓冲区. 整数和浮点数小端, 字符串为 int32 字节数 + UTF-8 (null 为 -1),
    /// 数组为 int32 数量 + 元素 (null 为 -1)
    /// </summary>
    public class ByteArray : IByteArrayReader, IByteArrayWriter
    {
        private static readonly Encoding mEncoding = new UTF8Encoding(false);

        private byte[] mBuffer;
        private int mReadPos;
        private int mWritePos;

        public ByteArray(int capacity = 64)
        {
            mBuffer = new byte[Math.Max(capacity, 4)];
        }

        public ByteArray(byte[] data) : this(data, 0, data == null ? 0 : data.Length)
        {
        }

        public ByteArray(byte[] data, int offset, int count)
        {
            mBuffer = new byte[Math.Max(count, 4)];
            if (count > 0)
            {
                Array.Copy(data, offset, mBuffer, 0, count);
            }
            mWritePos = count;
        }

        /// <summary> 内部缓冲区 (有效数据为 0..Length) </summary>
        public byte[] Buffer
        {
            get { return mBuffer; }
        }

        /// <summary> 已写入的字节数 </summary>
        public int Length
        {
            get { return mWritePos; }
        }

        /// <summary> 尚未读取的字节数 </summary>
        public int Available
        {
            get { return mWritePos - mReadPos; }
        }

        public int ReadPosition
        {
            get { return mReadPos; }
            set
            {
                if (value < 0 || value > mWritePos) throw new ArgumentOutOfRangeException("value");
                mReadPos = value;
            }
        }

        public int WritePosition
        {
            get { return mWritePos; }
        }

        public byte[] ToArray()
        {
            byte[] result = new byte[mWritePos];
            Array.Copy(mBuffer, result, mWritePos);
            return result;
        }

        public void Clear()
        {
            mReadPos = 0;
            mWritePos = 0;
        }

        /// <summary> 丢弃已读取的数据 </summary>
        public void Compact()
        {
            if (mReadPos == 0) return;
            int left = mWritePos - mReadPos;
            if (left > 0)
            {
                Array.Copy(mBuffer, mReadPos, mBuffer, 0, left);
            }
            mReadPos = 0;
            mWritePos = left;
        }

        /// <summary> 在 pos 处覆盖写入一个 int32 (不移动写位置) </summary>
        public void SetI32(int pos, int value)
        {
            if (pos < 0 || pos + 4 > mWritePos) throw new ArgumentOutOfRangeException("pos");
            BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(mBuffer, pos, 4), value);
        }

        /// <summary> 在 pos 处读取一个 int32 (不移动读位置) </summary>
        public int PeekI32(int pos)
        {
            if (pos < 0 || pos + 4 > mWritePos) throw new ArgumentOutOfRangeException("pos");
            return BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(mBuffer, pos, 4));
        }

        #region Write

        public void WriteBytes(byte[] data, int offset, int count)
        {
            Span<byte> span = Reserve(count);
            new ReadOnlySpan<byte>(data, offset, count).CopyTo(span);
        }

        public void WriteByte(byte value)
        {
            Reserve(1)[0] = value;
        }

        public void WriteI16(short value)
        {
            BinaryPrimitives.WriteInt16LittleEndian(Reserve(2), value);
        }

        public void WriteU16(ushort value)
        {
            BinaryPrimitives.WriteUInt16LittleEndian(Reserve(2), value);
        }

        public void WriteI32(int value)
        {
            BinaryPrimitives.WriteInt32LittleEndian(Reserve(4), value);
        }

        public void WriteU32(uint value)
        {
            BinaryPrimitives.WriteUInt32LittleEndian(Reserve(4), value);
        }

        public void WriteFloat(float value)
        {
            BinaryPrimitives.WriteSingleLittleEndian(Reserve(4), value);
        }

        public void WriteStr(string value, int maxLen = -1)
        {
            if (value == null)
            {
                WriteI32(-1);
                return;
            }
            byte[] bytes = mEncoding.GetBytes(value);
            if (maxLen >= 0 && bytes.Length > maxLen)
            {
                throw new ArgumentException("string longer than " + maxLen + " bytes: " + bytes.Length);
            }
            WriteI32(bytes.Length);
            WriteBytes(bytes, 0, bytes.Length);
        }

        public void WriteArray<T>(List<T> list)
        {
            if (list == null)
            {
                WriteI32(-1);
                return;
            }
            WriteI32(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                WriteItem(list[i]);
            }
        }

        private void WriteItem<T>(T item)
        {
            object value = item;
            Type type = typeof(T);
            if (type == typeof(int)) WriteI32((int)value);
            else if (type == typeof(uint)) WriteU32((uint)value);
            else if (type == typeof(short)) WriteI16((short)value);
            else if (type == typeof(ushort)) WriteU16((ushort)value);
            else if (type == typeof(byte)) WriteByte((byte)value);
            else if (type == typeof(float)) WriteFloat((float)value);
            else if (type == typeof(string)) WriteStr((string)value);
            else if (typeof(MessageBase).IsAssignableFrom(type))
            {
                // 记录没有空值标记, null 元素按默认值写出, 保持数据对齐
                MessageBase record = (MessageBase)value ?? (MessageBase)Activator.CreateInstance(type);
                record.PackMsg(this);
            }
            else throw new NotSupportedException("WriteArray element type: " + type);
        }

        private Span<byte> Reserve(int count)
        {
            int need = mWritePos + count;
            if (need > mBuffer.Length)
            {
                int size = mBuffer.Length * 2;
                while (size < need) size *= 2;
                Array.Resize(ref mBuffer, size);
            }
            Span<byte> span = new Span<byte>(mBuffer, mWritePos, count);
            mWritePos = need;
            return span;
        }

        #endregion

        #region Read

        public void ReadByte(ref byte value)
        {
            value = Take(1)[0];
        }

        public void ReadI16(ref short value)
        {
            value = BinaryPrimitives.ReadInt16LittleEndian(Take(2));
        }

        public void ReadU16(ref ushort value)
        {
            value = BinaryPrimitives.ReadUInt16LittleEndian(Take(2));
        }

        public void ReadI32(ref int value)
        {
            value = BinaryPrimitives.ReadInt32LittleEndian(Take(4));
        }

        public void ReadU32(ref uint value)
        {
            value = BinaryPrimitives.ReadUInt32LittleEndian(Take(4));
        }

        public void ReadFloat(ref float value)
        {
            value = BinaryPrimitives.ReadSingleLittleEndian(Take(4));
        }

        public void ReadStr(ref string value, int maxLen = -1)
        {
            int len = 0;
            ReadI32(ref len);
            if (len == -1)
            {
                value = null;
                return;
            }
            if (len < 0 || len > Available || (maxLen >= 0 && len > maxLen))
            {
                throw new InvalidDataException("bad string length " + len);
            }
            value = mEncoding.GetString(mBuffer, mReadPos, len);
            mReadPos += len;
        }

        public void ReadArray<T>(out List<T> list)
        {
            int count = 0;
            ReadI32(ref count);
            if (count == -1)
            {
                list = null;
                return;
            }
            // 每个元素至少一个字节 (空记录除外), 防止错误数据申请巨大内存
            if (count < 0 || (count > Available && !typeof(MessageBase).IsAssignableFrom(typeof(T))))
            {
                throw new InvalidDataException("bad array count " + count);
            }
            list = new List<T>(Math.Min(count, 1024));
            for (int i = 0; i < count; i++)
            {
                list.Add(ReadItem<T>());
            }
        }

        private T ReadItem<T>()
        {
            Type type = typeof(T);
            object value;
            if (type == typeof(int)) { int v = 0; ReadI32(ref v); value = v; }
            else if (type == typeof(uint)) { uint v = 0; ReadU32(ref v); value = v; }
            else if (type == typeof(short)) { short v = 0; ReadI16(ref v); value = v; }
            else if (type == typeof(ushort)) { ushort v = 0; ReadU16(ref v); value = v; }
            else if (type == typeof(byte)) { byte v = 0; ReadByte(ref v); value = v; }
            else if (type == typeof(float)) { float v = 0; ReadFloat(ref v); value = v; }
            else if (type == typeof(string)) { string v = null; ReadStr(ref v); value = v; }
            else if (typeof(MessageBase).IsAssignableFrom(type))
            {
                MessageBase record = (MessageBase)Activator.CreateInstance(type);
                record.UnPackMsg(this);
                value = record;
            }
            else throw new NotSupportedException("ReadArray element type: " + type);
            return (T)value;
        }

        private ReadOnlySpan<byte> Take(int count)
        {
            if (mReadPos + count > mWritePos)
            {
                throw new EndOfStreamException("read " + count + " bytes at " + mReadPos + ", length " + mWritePos);
            }
            ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(mBuffer, mReadPos, count);
            mReadPos += count;
            return span;
        }

        #endregion
    }
}
