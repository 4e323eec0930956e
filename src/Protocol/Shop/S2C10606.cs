/*
 * Decodes message 10606, a top-up item result: an integer result code (1 success, 2 failure), the
 * item ID, and then the order ID string.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10606 : MessageBase
    {
        /// (1成功,2失败)
        public int Result;
        /// 充值项id
        public int GoodsId;
        /// 订单id
        public string OrderId;

        public S2C10606()
        {
        }

        public override uint GetMsgId()
        {
            return 10606;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadI32(ref GoodsId);
            // The string is the last field and is read after both integers.
            reader.ReadStr(ref OrderId, -1);
        }
    }
}
