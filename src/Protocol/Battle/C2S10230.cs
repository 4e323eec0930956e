/*
 * Describes client message 10230, whose payload is the single 32-bit integer Buff, written by
 * PackMsg.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10230 : MessageBase
    {
        public int Buff;

        public override uint GetMsgId()
        {
            return 10230;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Buff);
        }
    }
}
