/*
 * Builds a client request that pairs an order id with an address id, both 32-bit integers.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2bed 兑换地址联系方式 CLIENT_ACT_EXCHANGE_ADDRESS_CONTACT
    /// </summary>
    public class C2S11309:MessageBase
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId;
        /// <summary>
        /// 兑换地址
        /// </summary>
        public int AdrId;
        public C2S11309()
        {
    
        }

        public override uint GetMsgId()
        {
            return 11309;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            // The order id is written before the address id, and the receiver tells them apart
            // only by position.
            writer.WriteI32(OrderId);
            writer.WriteI32(AdrId);
        }
    }
}
