/*
 * Decodes message 10603, whose whole body is one 32-bit integer that is stored in UserGem as the
 * player's count.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10603 : MessageBase
    {
        /// 玩家拥有的的数量
        public int UserGem;

        public S2C10603()
        {
        }

        public override uint GetMsgId()
        {
            return 10603;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref UserGem);
        }
    }
}
