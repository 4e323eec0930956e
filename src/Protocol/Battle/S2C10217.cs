/*
 * Decodes message 10217: an integer InsId, then a float FastTime. Message 10215 also has these two
 * fields, with the same types.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10217 : Core.Net.MessageBase
    {

        public System.Int32 InsId;
        public System.Single FastTime;

        public S2C10217() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10217;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref InsId);
            reader.ReadFloat(ref FastTime);
        }
    }
}
