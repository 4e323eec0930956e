using System.Collections.Generic;

namespace Core.IO
{
    /// <summary>
    /// 写入协议数据 (小端, 字符串UTF-8)
    /// </summary>
    public interface IByteArrayWriter
    {
        void WriteByte(byte value);

        void WriteI16(short value);

        void WriteU16(ushort value);

        void WriteI32(int value);

        void WriteU32(uint value);

        void WriteFloat(float value);

        /// <summary> null写为长度-1; maxLen小于0时不限长度 </summary>
        void WriteStr(string value, int maxLen = -1);

        /// <summary> 元素为基础类型或MessageBase; null写为数量-1 </summary>
        void WriteArray<T>(List<T> list);
    }
}
