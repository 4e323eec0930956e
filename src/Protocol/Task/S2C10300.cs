/*
 * Decodes the daily task list message 10300: a float holding the remaining refresh time, then a
 * list of Common.DailyInfo tasks and a list of Common.DailyAwardCfg chest configs.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Task
{
    /// 每日任务列表
    public class S2C10300 : MessageBase
    {
        /// 每日任务刷新剩余时间
        public float Time;
        /// 每日任务列表
        public List<Common.DailyInfo> DailyList;
        /// 任务活跃度宝箱配置
        public List<Common.DailyAwardCfg> DailyAwardCfg;

        

        public S2C10300()
        {
        }

        public override uint GetMsgId()
        {
            return 10300;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Time is read as a float, and both lists follow it on the wire.
            reader.ReadFloat(ref Time);
            reader.ReadArray<Common.DailyInfo>(out DailyList);
            reader.ReadArray<Common.DailyAwardCfg>(out DailyAwardCfg);
        }
    }
}
