/*
 * Builds a client request that sends a goods id and a password string, which PackMsg writes in
 * that order.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2be5 请求密码验证码 CLIENT_ACT_EXCHANGE_VERIFY
    /// </summary>
    public class C2S11301:MessageBase
    {
        /// <summary>
        /// 兑换ID
        /// </summary>
        public int GoodsId;
        /// <summary>
        /// 密保密码md5
        /// </summary>
        public string Pwd;
        public C2S11301()
        {
        }

        public override uint GetMsgId()
        {
            return 11301;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            // GoodsId goes first as a 32-bit integer, then Pwd as a string, matching the expected
            // wire layout.
            writer.WriteI32(GoodsId);
            writer.WriteStr(Pwd);
        }
    }
}
