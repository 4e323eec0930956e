/*
 * Unpacks id 11300 in a fixed order: a GoodsInfo list, then four 32-bit integer fields, then the
 * HttpSvr string.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11300 : MessageBase
    {
        public List<Protocol.Common.GoodsInfo> GoodsInfo;
        public int HavePendingOrder;
        public int ExchangePwdSeted;
        public int ExchangeLocked;
        public int ExchangePwdErrCount;
        public string HttpSvr;

        override public uint GetMsgId()
        {
            return 11300;
        }

        /// <summary>
        /// The reads must run in exactly this order to match the byte layout, because moving one
        /// call would shift every later field onto the wrong bytes.
        /// </summary>
        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray(out GoodsInfo);
            reader.ReadI32(ref HavePendingOrder);
            reader.ReadI32(ref ExchangePwdSeted);
            reader.ReadI32(ref ExchangeLocked);
            reader.ReadI32(ref ExchangePwdErrCount);
            reader.ReadStr(ref HttpSvr, -1);
        }
    };
}
