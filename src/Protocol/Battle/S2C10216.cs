/*
 * Decodes message 10216 as three 32-bit integers, read in the order InsId, WpId, ErrTime. Message
 * 10215 also has these three fields, but mixed with others.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10216 : Core.Net.MessageBase
    {

        public System.Int32 InsId;
        public System.Int32 WpId;
        public System.Int32 ErrTime;

        public S2C10216() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10216;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref InsId);
            reader.ReadI32(ref WpId);
            reader.ReadI32(ref ErrTime);
        }
    }
}
