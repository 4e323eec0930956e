/*
 * Unpacks id 11304: Result and UserGold as 32-bit signed integers, then a PendingOrderInfo list.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11304 : MessageBase
    {
        public int Result;
        public int UserGold;
        public List<Protocol.Common.PendingOrderInfo> OrderInfo;

        override public uint GetMsgId()
        {
            return 11304;
        }

        /// <summary>
        /// The two integers come before the list on the wire, so the list read must stay last.
        /// </summary>
        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadI32(ref UserGold);
            reader.ReadArray(out OrderInfo);
        }
    };
}
