/*
 * Decodes the activity chest reply 10303 as the Gold, Gem and Rank integers, followed by a list of
 * Common.ItemInfo rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Task
{
    /// 领取每日活跃度宝箱
    public class S2C10303 : MessageBase
    {
        /// 金币值
        public int Gold;
        /// 钻石值
        public int Gem;
        /// 宝箱奖励
        public int Rank;
        /// 英雄碎片奖励
        public List<Common.ItemInfo> ItemRewards;

        public S2C10303()
        {
        }

        public override uint GetMsgId()
        {
            return 10303;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Gold);
            reader.ReadI32(ref Gem);
            // Rank is read third, after Gold and Gem and before the item list.
            reader.ReadI32(ref this.Rank);
            reader.ReadArray<Common.ItemInfo>(out ItemRewards);
        }
    }
}
