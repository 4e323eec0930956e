/*
 * Decodes message 10614 as an integer result, a gift pack ID and an order ID string, in that
 * order.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10614 : MessageBase
    {
        /// false 未知 true签到礼包当前没完成
        public int Result;
        /// 礼包ID
        public int GoodsId;
        /// 订单ID
        public string OrderId;

        public S2C10614()
        {
        }

        public override uint GetMsgId()
        {
            return 10614;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadI32(ref GoodsId);
            // The order ID string is the last field in the body.
            reader.ReadStr(ref OrderId, -1);
        }
    }
}
