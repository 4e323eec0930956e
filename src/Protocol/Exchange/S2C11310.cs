/*
 * Unpacks id 11310 into a list of Protocol.Common.OrderInfo entries, an element type that differs
 * from the PendingOrderInfo lists in neighbouring messages.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11310 : MessageBase
    {
        public List<Protocol.Common.OrderInfo> OrderInfo;

        override public uint GetMsgId()
        {
            return 11310;
        }

        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray(out OrderInfo);
        }
    };
}
