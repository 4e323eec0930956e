/*
 * Describes server message 10007 with two byte-and-unsigned-integer pairs, which UnPackMsg reads
 * in declaration order: GoldReward, GoldRank, MedalReward, MedalRank.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Authorize
{
    public class S2C10007 : MessageBase
    {
        public byte GoldReward;
        public uint GoldRank;
        public byte MedalReward;
        public uint MedalRank;

        public override uint GetMsgId()
        {
            return 10007;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadByte(ref GoldReward);
            reader.ReadU32(ref GoldRank);
            reader.ReadByte(ref MedalReward);
            reader.ReadU32(ref MedalRank);
        }
    }
}
