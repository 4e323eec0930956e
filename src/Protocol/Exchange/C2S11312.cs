/*
 * Builds a client request with message id 11312 whose PackMsg writes no fields, leaving the body
 * empty.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2be2 物品兑换增加 CLIENT_ACT_EXCHANGE_ADD
    /// </summary>
    public class C2S11312:MessageBase
    {
        public C2S11312()
        {
        }
        public override uint GetMsgId()
        {
            return 11312;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
