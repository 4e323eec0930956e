/*
 * Unpacks id 11306: a 32-bit Result integer, then an AddressInfo list assigned to AdrInfo, and
 * S2C11307 reads the same layout under its own id.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11306 : MessageBase
    {
        public int Result;
        public List<Protocol.Common.AddressInfo> AdrInfo;

        override public uint GetMsgId()
        {
            return 11306;
        }

        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadArray(out AdrInfo);
        }
    };
}
