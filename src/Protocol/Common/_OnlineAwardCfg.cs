/*
 * Serializes an online-award row as three signed 32-bit integers, Id, Minute and AwardCount, which
 * UnPackMsg reads back in the same order PackMsg writes them.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class OnlineAwardCfg : MessageBase
    {
        public int Id;
        public int Minute;
        public int AwardCount;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Id);
            writer.WriteI32(Minute);
            writer.WriteI32(AwardCount);
        }
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Id);
            reader.ReadI32(ref Minute);
            reader.ReadI32(ref AwardCount);
        }
    }
}
