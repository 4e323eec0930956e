/*
 * Serializes a room-list entry as four signed 32-bit integers, Id then the three Min fields, with
 * UnPackMsg reading in PackMsg's order.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class RoomListCfg : MessageBase
    {
        public int Id;
        public int MinOnlineCount;
        public int MinRank;
        public int MinVipLevel;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Id);
            writer.WriteI32(MinOnlineCount);
            writer.WriteI32(MinRank);
            writer.WriteI32(MinVipLevel);
        }
        /// <summary>
        /// All four fields have the same type, so an order mismatch with PackMsg swaps values
        /// between fields rather than changing the record length.
        /// </summary>
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Id);
            reader.ReadI32(ref MinOnlineCount);
            reader.ReadI32(ref MinRank);
            reader.ReadI32(ref MinVipLevel);
        }
    }
}
