/*
 * Decodes message 10220, whose whole body is one 32-bit integer that UnPackMsg reads into InsId.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10220 : Core.Net.MessageBase
    {

        public System.Int32 InsId;

        public S2C10220() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10220;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref InsId);
        }
    }
}
