/*
 * Decodes message 10227, a single 32-bit integer that UnPackMsg reads into Uin.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10227 : Core.Net.MessageBase
    {

        public System.Int32 Uin;

        public S2C10227() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10227;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Uin);
        }
    }
}
