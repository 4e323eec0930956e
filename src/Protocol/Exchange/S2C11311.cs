/*
 * Unpacks id 11311: Index and Count as 32-bit signed integers, then an ExchangeInfo list.
 */
using System;
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11311 : MessageBase
    {
        public int Index;
        public int Count;
        public List<Protocol.Common.ExchangeInfo> ExchangeInfo;

        override public uint GetMsgId()
        {
            return 11311;
        }

        /// <summary>
        /// Index and Count come before the list, and nothing here checks Count against the length
        /// of the list.
        /// </summary>
        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Index);
            reader.ReadI32(ref Count);
            reader.ReadArray(out ExchangeInfo);
        }
    };
}
