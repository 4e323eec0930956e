/*
 * Serializes an exchange order: two integer ids, the name string, then the exchange time and
 * status integers, with UnPackMsg mirroring PackMsg's order.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class OrderInfo : MessageBase
    {
        public int OrderId;
        public int GoodsId;
        public string Name;
        public int ExchangeTime;
        /// <summary>
        /// Packed last, after the variable-length Name, as a signed 32-bit value.
        /// </summary>
        public int Ststus;  //0：待审核， 1：已审核

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(OrderId);
            writer.WriteI32(GoodsId);
            writer.WriteStr(Name, -1);
            writer.WriteI32(ExchangeTime);
            writer.WriteI32(Ststus);
        }
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref OrderId);
            reader.ReadI32(ref GoodsId);
            reader.ReadStr(ref Name, -1);
            reader.ReadI32(ref ExchangeTime);
            reader.ReadI32(ref Ststus);
        }
    }
}
