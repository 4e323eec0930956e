/*
 * Builds a client request that sends one order id as a 32-bit integer under message id 11304.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2be8 修改订单联系方式 CLIENT_ACT_ORDER_CONTACT
    /// </summary>
    public class C2S11304:MessageBase
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId;
        public C2S11304()
        {
    
        }

        public override uint GetMsgId()
        {
            return 11304;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            // The order id is the whole payload, and no other value is written.
            writer.WriteI32(OrderId);
        }
    }
}
