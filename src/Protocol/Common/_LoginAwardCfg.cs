/*
 * Serializes a login-award row as two signed 32-bit integers, DayCount then AwardCount, and
 * UnPackMsg must read them in the order PackMsg writes them.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class LoginAwardCfg : MessageBase
    {
        public int DayCount;
        public int AwardCount;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(DayCount);
            writer.WriteI32(AwardCount);
        }
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref DayCount);
            reader.ReadI32(ref AwardCount);
        }
    }
}
