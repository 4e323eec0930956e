using System.Collections.Generic;

namespace Core.IO
{
    /// <summary>
    /// 读取协议数据 (小端, 字符串UTF-8)
    /// </summary>
    public interface IByteArrayReader
    {
        void ReadByte(ref byte value);

        void ReadI16(ref short value);

        void ReadU16(ref ushort value);

        void ReadI32(ref int value);

        void ReadU32(ref uint value);

        void ReadFloat(ref float value);

        /// <summary> 长度为-1时读出null; maxLen小于0时不限长度 </summary>
        void ReadStr(ref string value, int maxLen = -1);

        /// <summary> 元素为基础类型或MessageBase; 数量为-1时读出null </summary>
        void ReadArray<T>(out List<T> list);
    }
}
