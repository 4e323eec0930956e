/*
 * Carries id 11503, and PackMsg writes no bytes, so the message body is empty.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Item
{
    public class C2S11503 : MessageBase
    {

        override public uint GetMsgId()
        {
            return 11503;
        }

        override public void PackMsg(IByteArrayWriter writer)
        {
        }
    };
}
