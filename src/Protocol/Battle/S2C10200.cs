/*
 * Describes server message 10200, read as Uin followed by the floats X and Z. It shares its id
 * with client message C2S10200, which sends X, Z and IdBullet instead.
 */
using Core.IO;
using Core.Net;


namespace Protocol.Battle
{
    public class S2C10200 : MessageBase
    {
        public int Uin;
        public float X;
        public float Z;
        public override uint GetMsgId()
        {
            return 10200;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Uin);
            reader.ReadFloat(ref X);
            reader.ReadFloat(ref Z);
        }
    }
}
