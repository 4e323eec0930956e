/*
 * Describes server message 10010, which has the same single-integer layout as 10009; UnPackMsg
 * reads only Result.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Authorize
{
    public class S2C10010 : MessageBase
    {
        public int Result;

        public override uint GetMsgId()
        {
            return 10010;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
        }
    }
}
