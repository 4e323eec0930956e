/*
 * Decodes message 10602 as two 32-bit integers: a hero level, then a hero ID.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10602 : MessageBase
    {
        /// 英雄等级(刷新出的)
        public int HeroLevel;
        /// 最新商店信息
        public int HeroId;

        public S2C10602()
        {
        }

        public override uint GetMsgId()
        {
            return 10602;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The level comes before the ID on the wire, so swapping these two reads would
            // silently exchange the values.
            reader.ReadI32(ref HeroLevel);
            reader.ReadI32(ref HeroId);
        }
    }
}
