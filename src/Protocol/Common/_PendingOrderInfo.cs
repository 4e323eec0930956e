/*
 * Serializes a pending order as four signed integers followed by the Name string, and PackMsg and
 * UnPackMsg share that order.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class PendingOrderInfo : MessageBase
    {
        public int OrderId;
        public int GoodsId;
        public int GoodsType;
        public int Icon;
        public string Name;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(OrderId);
            writer.WriteI32(GoodsId);
            writer.WriteI32(GoodsType);
            writer.WriteI32(Icon);
            // All four integers come before Name, so they sit at fixed offsets and only Name's
            // length changes the record size.
            writer.WriteStr(Name, -1);
        }
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref OrderId);
            reader.ReadI32(ref GoodsId);
            reader.ReadI32(ref GoodsType);
            reader.ReadI32(ref Icon);
            reader.ReadStr(ref Name, -1);
        }
    }
}
