/*
 * Decodes message 10221, a single 32-bit integer that UnPackMsg reads into Flag.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10221 : Core.Net.MessageBase
    {

        public System.Int32 Flag;

        public S2C10221() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10221;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Flag);
        }
    }
}
