/*
 * Serializes one item's trade prices. PackMsg and UnPackMsg handle the same five fields in
 * matching order, and that order is the whole wire layout.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class ItemTradeConfigInfo : MessageBase
    {
        //交易物id
        public uint ItemId;
        public byte BuyCostType;
        public uint BuyCost;
        public byte SellCostType;
        public uint SellCost;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteU32(ItemId);
            // The cost-type fields are single bytes on the wire, while the costs are 32-bit.
            // Changing a field's type therefore changes the record length.
            writer.WriteByte(BuyCostType);
            writer.WriteU32(BuyCost);
            writer.WriteByte(SellCostType);
            writer.WriteU32(SellCost);
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadU32(ref ItemId);
            reader.ReadByte(ref BuyCostType);
            reader.ReadU32(ref BuyCost);
            reader.ReadByte(ref SellCostType);
            reader.ReadU32(ref SellCost);
        }
    }
}
