/*
 * Unpacks id 11308, whose only content is an AddressInfo list, and here Result is that list
 * itself, unlike the integer Result fields in other messages.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11308 : MessageBase
    {
        public List<Protocol.Common.AddressInfo> Result;

        override public uint GetMsgId()
        {
            return 11308;
        }

        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray(out Result);
        }
    };
}
