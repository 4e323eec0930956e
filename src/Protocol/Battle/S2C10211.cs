/*
 * Decodes message 10211 as three consecutive 32-bit integers, Uin, ItemId and Count. GetMsgId
 * returns the id that ties this class to those bytes.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10211 : Core.Net.MessageBase
    {

        public System.Int32 Uin;
        public System.Int32 ItemId;
        public System.Int32 Count;

        public S2C10211() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10211;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Uin);
            reader.ReadI32(ref ItemId);
            reader.ReadI32(ref Count);
        }
    }
}
