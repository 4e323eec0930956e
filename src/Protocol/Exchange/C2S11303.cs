/*
 * Builds a client request with id 11303 and an empty body, since PackMsg writes no fields.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2be7 兑换订单请求 CLIENT_ACT_ORDER_LIST
    /// </summary>
    public class C2S11303:MessageBase
    {
        public C2S11303()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11303;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
