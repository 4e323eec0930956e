/*
 * Decodes message 10231 by reading three int fields, Uin, Buff and Param, in that fixed order;
 * only the read side is overridden here.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Battle

{
    public class S2C10231 : MessageBase
    {
        public int Uin;
        public int Buff;
        public int Param;

        public S2C10231()
        {

        }

        public override uint GetMsgId()
        {
            return 10231;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32( ref this.Uin );
            reader.ReadI32( ref this.Buff );
            reader.ReadI32( ref this.Param );
        }
    }
}
