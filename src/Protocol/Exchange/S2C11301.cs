/*
 * Unpacks id 11301 as five 32-bit signed integers in a row, Result through HavePendingOrder, with
 * no lists or strings.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11301 : MessageBase
    {
        public int Result;
        public int PwdErrCount;
        public int Gem;
        public int GoodsId;
        public int HavePendingOrder;

        override public uint GetMsgId()
        {
            return 11301;
        }

        /// <summary>
        /// The order of these calls fixes the wire layout, and the reader fills each field by
        /// reference in sequence.
        /// </summary>
        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadI32(ref PwdErrCount);
            reader.ReadI32(ref Gem);
            reader.ReadI32(ref GoodsId);
            reader.ReadI32(ref HavePendingOrder);
        }
    };
}
