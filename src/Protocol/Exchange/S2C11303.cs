/*
 * Unpacks id 11303, whose payload is only a list of PendingOrderInfo entries, and ReadArray
 * assigns that list to OrderInfo through an out parameter.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11303 : MessageBase
    {
        public List<Protocol.Common.PendingOrderInfo> OrderInfo;

        override public uint GetMsgId()
        {
            return 11303;
        }

        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray(out OrderInfo);
        }
    };
}
