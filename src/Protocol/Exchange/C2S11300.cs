/*
 * Builds a client request identified only by id 11300. PackMsg writes nothing, so the message has
 * an empty body.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2be4 活动兑换列表请求 CLIENT_ACT_EXCHANGE_LIST
    /// </summary>
    public class C2S11300:MessageBase
    {
        public C2S11300()
        {   
        }
        public override uint GetMsgId()
        {
            return 11300;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
