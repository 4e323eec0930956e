/*
 * Packs id 11505 as ItemId then Count, both unsigned 32-bit values, the same two-value layout as
 * C2S11501 under another id.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Item
{
    public class C2S11505 : MessageBase
    {
        public uint ItemId;
        public uint Count;

        override public uint GetMsgId()
        {
            return 11505;
        }

        override public void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteU32(ItemId);
            writer.WriteU32(Count);
        }
    };
}
