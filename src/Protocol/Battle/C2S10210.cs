/*
 * Describes client message 10210, which has no fields; PackMsg writes nothing, leaving an empty
 * payload.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10210 : MessageBase
    {
        public override uint GetMsgId()
        {
            return 10210;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
