/*
 * Describes client message 10201, whose payload is the single 32-bit integer HeroId written by
 * PackMsg.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10201 : MessageBase
    {
        public int HeroId;

        public override uint GetMsgId()
        {
            return 10201;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(HeroId);
        }
    }
}
