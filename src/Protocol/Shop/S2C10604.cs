/*
 * Decodes message 10604, a top-up result made of a state flag, an order ID string, the player's
 * gold, the top-up amount and a config ID.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10604 : MessageBase
    {
        /// 状态 0为失败，1为成功
        public int State;
        /// 订单ID
        public string InsId;
        /// 玩家拥有的金币数量
        public int UserGold;
        /// 充值数量
        public int PayCount;
        /// 充值配置ID
        public int Id;

        public S2C10604()
        {
        }

        public override uint GetMsgId()
        {
            return 10604;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref State);
            // The order ID string sits between two integers, so it must be read at exactly this
            // point for the fields after it to line up.
            reader.ReadStr(ref InsId, -1);
            reader.ReadI32(ref UserGold);
            reader.ReadI32(ref PayCount);
            reader.ReadI32(ref Id);
        }
    }
}
