/*
 * Unpacks id 11312, whose whole payload is a single Result read as a 32-bit signed integer.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    public class S2C11312 : MessageBase
    {
        public int Result;

        override public uint GetMsgId()
        {
            return 11312;
        }

        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
        }
    };
}
