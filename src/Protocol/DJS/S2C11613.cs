/*
 * Decodes a server reply holding a begin time and an end time as two signed 32-bit integers.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0X2B5D 时间范围返回
    /// </summary>
    public class S2C11613:MessageBase
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public int BeginTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public int EndTime;
        public S2C11613()
        {
        }

        public override uint GetMsgId()
        {
            return 11613;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Begin is read before end. Both values are stored raw, with no unit conversion or
            // range check.
            reader.ReadI32(ref BeginTime);
            reader.ReadI32(ref EndTime);
        }
    }
}
