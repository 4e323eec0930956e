/*
 * Decodes message 10609 as four integers in a fixed order: a gold amount, the user's gold, a
 * diamond amount, and then the user's diamonds.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10609 : MessageBase
    {
        /// 金币数量
        public int Gold;
        /// <summary>
        /// This is read second, between Gold and Diamnod.
        /// </summary>
        public int UserGold;
        /// 钻石数量
        public int Diamnod;
        public int UserDiamond;

        public S2C10609()
        {
        }

        public override uint GetMsgId()
        {
            return 10609;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Gold);
            reader.ReadI32(ref UserGold);
            reader.ReadI32(ref Diamnod);
            reader.ReadI32(ref UserDiamond);
        }
    }
}
