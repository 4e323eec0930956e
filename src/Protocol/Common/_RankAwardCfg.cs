/*
 * Serializes a rank-award row of five signed integers, read back in the order they are written.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class RankAwardCfg : MessageBase
    {
        public int RankId;
        public int AwardType;
        public int AwardCount;
        /// <summary>
        /// MinRank and MaxRank are packed next to each other in this order. Swapping them in only
        /// one method would silently exchange the bounds on the receiving side.
        /// </summary>
        public int MinRank;
        public int MaxRank;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(RankId);
            writer.WriteI32(AwardType);
            writer.WriteI32(AwardCount);
            writer.WriteI32(MinRank);
            writer.WriteI32(MaxRank);
        }
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref RankId);
            reader.ReadI32(ref AwardType);
            reader.ReadI32(ref AwardCount);
            reader.ReadI32(ref MinRank);
            reader.ReadI32(ref MaxRank);
        }
    }
}
