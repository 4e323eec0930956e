/*
 * Describes server message 10201, read as two integers, Uin then HeroId. The client's C2S10201
 * sends only HeroId under the same id.
 */
using Core.IO;
using Core.Net;


namespace Protocol.Battle
{
    public class S2C10201 : MessageBase
    {
        public int Uin;
        public int HeroId;
        public override uint GetMsgId()
        {
            return 10201;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Uin);
            reader.ReadI32(ref HeroId);
        }
    }
}
