/*
 * Packs one Gem integer as a 32-bit signed value under id 11314, an id that S2C11314 also returns.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class C2S11314 : MessageBase
    {
        public int Gem;

        override public uint GetMsgId()
        {
            return 11314;
        }

        override public void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Gem);
        }
    };
}
