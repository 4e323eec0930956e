/*
 * Decodes message 10616: an integer result, a list of Common.CurrencyInfo entries, a gift pack ID,
 * a sort value and the user's gold.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10616 : MessageBase
    {
        ///true 成功 false  
        public int Result;
        public List<Common.CurrencyInfo> CurrencyInfo;
        /// 礼包ID
        public int GoodsId;
        public int Sort;
        public int UserGold;


        public S2C10616()
        {
        }

        public override uint GetMsgId()
        {
            return 10616;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            // The currency list sits in the middle of the body, so the three integers after it can
            // only be read once the whole list has been consumed.
            reader.ReadArray<Common.CurrencyInfo>(out CurrencyInfo);
            reader.ReadI32(ref GoodsId);
            reader.ReadI32(ref Sort);
            reader.ReadI32(ref UserGold);
        }
    }
}
