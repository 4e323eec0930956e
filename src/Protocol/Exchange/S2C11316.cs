/*
 * Unpacks id 11316, the id it shares with C2S11316: a 32-bit GoodsId integer and then the Describe
 * string.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11316 : MessageBase
    {
        public int GoodsId;
        public string Describe;

        override public uint GetMsgId()
        {
            return 11316;
        }

        /// <summary>
        /// GoodsId comes before the string on the wire.
        /// </summary>
        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref GoodsId);
            reader.ReadStr(ref Describe, -1);
        }
    };
}
