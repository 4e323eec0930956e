/*
 * Defines message 10801 with an empty payload, since PackMsg writes no bytes to the writer.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Rank
{
    public  class C2S10801 : MessageBase
    {
        public override uint GetMsgId()
        {
            return 10801;
        }
        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
