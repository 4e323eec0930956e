/*
 * Describes client message 10211, whose payload is the single 32-bit integer ItemId, written by
 * PackMsg.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10211 : MessageBase
    {
        public int ItemId;
        public override uint GetMsgId()
        {
            return 10211;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(ItemId);
        }
    }
}
