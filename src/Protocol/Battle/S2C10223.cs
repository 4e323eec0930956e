/*
 * Decodes message 10223, a single 32-bit integer that UnPackMsg reads into Id.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10223 : Core.Net.MessageBase
    {

        public System.Int32 Id;

        public S2C10223() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10223;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Id);
        }
    }
}
