/*
 * Describes client message 10231, which adds a second integer to the 10230 layout: PackMsg writes
 * Buff and then Param.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10231 : MessageBase
    {
        public int Buff;
        public int Param;
        public override uint GetMsgId()
        {
            return 10231;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Buff);
            writer.WriteI32(Param);
        }
    }
}
