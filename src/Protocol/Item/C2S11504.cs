/*
 * Packs id 11504: Uin, ItemId and Count as unsigned 32-bit values, then the Pwd string.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Item
{
    public class C2S11504 : MessageBase
    {
        public uint Uin;
        public uint ItemId;
        public uint Count;
        public string Pwd;

        override public uint GetMsgId()
        {
            return 11504;
        }

        /// <summary>
        /// The string goes last, after the three fixed-width integers.
        /// </summary>
        override public void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteU32(Uin);
            writer.WriteU32(ItemId);
            writer.WriteU32(Count);
            writer.WriteStr(Pwd, -1);
        }
    };
}
