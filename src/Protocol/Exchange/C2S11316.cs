/*
 * Packs one GoodsId integer as a 32-bit signed value under id 11316, an id that S2C11316 also
 * returns.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class C2S11316 : MessageBase
    {
        public int GoodsId;

        override public uint GetMsgId()
        {
            return 11316;
        }

        override public void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(GoodsId);
        }
    };
}
