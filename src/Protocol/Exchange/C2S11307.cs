/*
 * Builds a client request that sends a single address id as a 32-bit integer under message id
 * 11307, with nothing else in the body.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2bec 删除兑换地址 CLIENT_ACT_EXCHANGE_ADDRESS_DEL
    /// </summary>
    public class C2S11307:MessageBase
    {
        public int AdrId;
        public C2S11307()
        {
        }

        public override uint GetMsgId()
        {
            return 11307;
        }
        
        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(AdrId);
        }
    }
}
