/*
 * Packs id 11501 as two unsigned 32-bit values, Id then Count, using WriteU32 rather than the
 * signed writes of C2S11314.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Item
{
    public class C2S11501 : MessageBase
    {
        public uint Id;
        public uint Count;

        override public uint GetMsgId()
        {
            return 11501;
        }

        override public void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteU32(Id);
            writer.WriteU32(Count);
        }
    };
}
