/*
 * Decodes message 10224, whose only content is a 32-bit integer that UnPackMsg reads into EventId.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10224 : Core.Net.MessageBase
    {

        public System.Int32 EventId;

        public S2C10224() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10224;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref EventId);
        }
    }
}
