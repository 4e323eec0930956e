/*
 * Defines message 10800 with no body fields, so PackMsg leaves the writer untouched.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Rank
{
    public  class C2S10800 : MessageBase
    {
        public override uint GetMsgId()
        {
            return 10800;
        }
        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
