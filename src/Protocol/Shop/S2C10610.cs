/*
 * Decodes message 10610, which holds the total top-up amount, the VIP level and a list of integer
 * VIP gift entries, read in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10610 : MessageBase
    {
        /// 总充值金额
        public int PayCount;
        /// VIP等级
        public int VipLevel;
        /// VIP礼包列表
        public List<int> VipGiftList;

        public S2C10610()
        {
        }

        public override uint GetMsgId()
        {
            return 10610;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref PayCount);
            reader.ReadI32(ref VipLevel);
            // The gift list is the last field and is read only after both integers have been
            // consumed.
            reader.ReadArray<int>(out VipGiftList);
        }
    }
}
