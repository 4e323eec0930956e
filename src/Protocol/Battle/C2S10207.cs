/*
 * Describes client message 10207, which carries three 32-bit integers, Kill, Hit and Count;
 * PackMsg writes them in exactly that order.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10207 : MessageBase
    {
        public int Kill;
        public int Hit;
        public int Count;

        public override uint GetMsgId()
        {
            return 10207;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Kill);
            writer.WriteI32(Hit);
            writer.WriteI32(Count);
        }
    }
}
