/*
 * Serializes one received-item record. PackMsg and UnPackMsg walk the same six fields in the same
 * order, so that shared order is the wire layout and both methods must change together.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class ItemReceiveInfo : MessageBase
    {
        //发送者
        public uint Uin;
        //发送者昵称
        public string Name;
        //时间
        public uint Date;
        //东西id
        public uint ItemId;
        //数量
        public uint Count;
        public uint IdTrade;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteU32(Uin);
            // Name is the only variable-length field, so Date and every field after it can be
            // located only once the string has been read.
            writer.WriteStr(Name, -1);
            writer.WriteU32(Date);
            writer.WriteU32(ItemId);
            writer.WriteU32(Count);
            writer.WriteU32(IdTrade);
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadU32(ref Uin);
            reader.ReadStr(ref Name, -1);
            reader.ReadU32(ref Date);
            reader.ReadU32(ref ItemId);
            reader.ReadU32(ref Count);
            reader.ReadU32(ref IdTrade);
        }
    }
}
