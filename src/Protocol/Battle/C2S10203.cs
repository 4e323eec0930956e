/*
 * Describes client message 10203, which has no fields; PackMsg writes nothing, so the payload is
 * empty.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10203 : MessageBase
    {
        public override uint GetMsgId()
        {
            return 10203;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
