/*
 * Describes client message 10204. PackMsg writes the InsId list first, then the integer Id, the
 * four floats X, Y, Z and W, and finally IdBullet. The order of the Write calls is the byte layout
 * the receiver must match.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;

namespace Protocol.Battle
{
    public class C2S10204 : MessageBase
    {
        public List<int> InsId;
        public int Id;
        public float X;
        public float Y;
        public  float Z;
        public float W;
        public int IdBullet;

        public override uint GetMsgId()
        {
            return 10204;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteArray(InsId);
            writer.WriteI32(Id);
            writer.WriteFloat(X);
            writer.WriteFloat(Y);
            writer.WriteFloat(Z);
            writer.WriteFloat(W);
            writer.WriteI32(IdBullet);
        }
    }
}
