/*
 * Builds a client request with message id 11308 and no payload, since PackMsg writes nothing.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2bee 请求兑换地址 CLIENT_ACT_EXCHANGE_ADDRESS_LIST
    /// </summary>
    public class C2S11308:MessageBase
    {
        public C2S11308()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11308;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
