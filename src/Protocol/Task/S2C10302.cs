/*
 * Decodes the reward-claim reply 10302 as a float holding the remaining refresh time, followed by
 * a list of Common.AwardData rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Task
{
    /// 领取每日任务奖励返回
    public class S2C10302 : MessageBase
    {
        /// 每日任务刷新剩余时间
        public float Time;
        /// 奖励物品
        public List<Common.AwardData> AwardList;

        public S2C10302()
        {
        }

        public override uint GetMsgId()
        {
            return 10302;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadFloat(ref Time);
            // The award list follows the float, so Time must be read first.
            reader.ReadArray<Common.AwardData>(out AwardList);
        }
    }
}
