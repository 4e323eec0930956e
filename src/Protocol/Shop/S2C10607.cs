/*
 * Decodes message 10607 as an integer result code (1 success, 2 failure) followed by an order ID
 * string.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10607 : MessageBase
    {
        /// 1成功,2失败
        public int Result;
        /// 订单id
        public string OrderId;

        public S2C10607()
        {
        }

        public override uint GetMsgId()
        {
            return 10607;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The result must be read before the string.
            reader.ReadI32(ref Result);
            reader.ReadStr(ref OrderId, -1);
        }
    }
}
