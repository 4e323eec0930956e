/*
 * Describes server message 10009, whose whole payload is one 32-bit integer, Result, read by
 * UnPackMsg.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Authorize
{
    public class S2C10009 : MessageBase
    {
        public int Result;

        public override uint GetMsgId()
        {
            return 10009;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
        }
    }
}
