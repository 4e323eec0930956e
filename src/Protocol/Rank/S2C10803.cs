/*
 * Defines message 10803 with no payload fields, so PackMsg writes nothing to the writer.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Rank
{
    public  class C2S10803 : MessageBase
    {
        public override uint GetMsgId()
        {
            return 10803;
        }
        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
