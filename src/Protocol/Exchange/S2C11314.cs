/*
 * Unpacks id 11314, the id that C2S11314 also uses, as three 32-bit signed integers in a row:
 * Result, Gem and Gold, read in that order.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11314 : MessageBase
    {
        public int Result;
        public int Gem;
        public int Gold;

        override public uint GetMsgId()
        {
            return 11314;
        }

        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadI32(ref Gem);
            reader.ReadI32(ref Gold);
        }
    };
}
