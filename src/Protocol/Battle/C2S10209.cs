/*
 * Describes client message 10209, whose payload is the single integer InsId; C2S10204 and C2S10205
 * use InsId as a list instead.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10209 : MessageBase
    {
        public int InsId;
        public override uint GetMsgId()
        {
            return 10209;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(InsId);
        }
    }
}
