/*
 * Decodes message 10605 as two integers: the player's remaining gem count and a
 * configuration-table ID.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10605 : MessageBase
    {
        /// 用户剩余钻石数量
        public int UserGem;
        /// 配置表数据自增ID
        public int Id;

        public S2C10605()
        {
        }

        public override uint GetMsgId()
        {
            return 10605;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The gem count comes first, then the ID.
            reader.ReadI32(ref UserGem);
            reader.ReadI32(ref Id);
        }
    }
}
