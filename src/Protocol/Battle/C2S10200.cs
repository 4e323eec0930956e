/*
 * Describes client message 10200, which PackMsg writes as X, Z and then IdBullet: two floats
 * followed by a 32-bit integer, in that fixed order.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10200 : MessageBase
    {
        public float X;
        public float Z;
        public int IdBullet;

        public override uint GetMsgId()
        {
            return 10200;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteFloat(X);
            writer.WriteFloat(Z);
            writer.WriteI32(IdBullet);
        }
    }
}
