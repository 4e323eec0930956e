/*
 * Defines message 10802, whose body is empty because PackMsg adds nothing to the writer.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Rank
{
    public  class C2S10802 : MessageBase
    {
        public override uint GetMsgId()
        {
            return 10802;
        }
        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
