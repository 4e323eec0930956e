/*
 * Decodes message 10222 as two 32-bit integers, State then InsId. The reader must see them in that
 * order, because both have the same type and a swap would go unnoticed.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10222 : Core.Net.MessageBase
    {

        public System.Int32 State;
        public System.Int32 InsId;

        public S2C10222() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10222;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref State);
            reader.ReadI32(ref InsId);
        }
    }
}
