/*
 * Decodes message 10612 as a result code (1 success, 2 failure), then an order ID string, then a
 * failure message string.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10612 : MessageBase
    {
        /// (1成功,2失败)
        public int Result;
        /// 订单id
        public string OrderId;
        /// 失败消息
        public string ErrMsg;

        public S2C10612()
        {
        }

        public override uint GetMsgId()
        {
            return 10612;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            // The two strings are read back to back, and OrderId must come first.
            reader.ReadStr(ref OrderId, -1);
            reader.ReadStr(ref ErrMsg, -1);
        }
    }
}
