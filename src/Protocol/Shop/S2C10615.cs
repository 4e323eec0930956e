/*
 * Decodes message 10615 as an integer result, a goods ID and an order ID string, using the same
 * wire layout as message 10614.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10615 : MessageBase
    {
        ///true 成功 false
        public int Result;
        /// <summary>
        /// This is read second, between Result and OrderId.
        /// </summary>
        public int GoodsId;
        public string OrderId;
        public S2C10615()
        {
        }

        public override uint GetMsgId()
        {
            return 10615;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadI32(ref GoodsId);
            reader.ReadStr(ref OrderId, -1);
        }
    }
}
