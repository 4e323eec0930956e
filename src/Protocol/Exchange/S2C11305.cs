/*
 * Unpacks id 11305: a Result integer followed by a PendingOrderInfo list, the same layout that
 * S2C11309 reads.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11305 : MessageBase
    {
        public int Result;
        public List<Protocol.Common.PendingOrderInfo> OrderInfo;

        override public uint GetMsgId()
        {
            return 11305;
        }

        /// <summary>
        /// Result must be read before the list to match the byte order.
        /// </summary>
        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadArray(out OrderInfo);
        }
    };
}
