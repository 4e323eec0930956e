/*
 * Packs id 11506 as BeginIndex then Count, both signed 32-bit integers, the same layout byte for
 * byte that C2S11507 writes.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Item
{
    public class C2S11506 : MessageBase
    {
        public int BeginIndex;
        public int Count;

        override public uint GetMsgId()
        {
            return 11506;
        }

        override public void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(BeginIndex);
            writer.WriteI32(Count);
        }
    };
}
