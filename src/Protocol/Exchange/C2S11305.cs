/*
 * Builds a client request that sends an order id and a phone number string under message id 11305.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2be8 修改订单联系方式 CLIENT_ACT_ORDER_CONTACT
    /// </summary>
    public class C2S11305:MessageBase
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId;
        /// <summary>
        /// 手机号
        /// </summary>
        public string PhoneNum;
        public C2S11305()
        {
    
        }

        public override uint GetMsgId()
        {
            return 11305;
        }
        public override void PackMsg(IByteArrayWriter writer)
        {
            // The integer order id precedes the string, and PhoneNum is written exactly as the
            // caller set it.
            writer.WriteI32(OrderId);
            writer.WriteStr(PhoneNum);
        }
    }
}
