/*
 * Builds a client request with message id 11310 and an empty body, since PackMsg writes no fields.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2bf0 兑换排行请求 CLIENT_ACT_EXCHANGE_RANK
    /// </summary>
    public class C2S11310:MessageBase
    {
        public C2S11310()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11310;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
