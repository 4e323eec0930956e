/*
 * Decodes a server message whose only content is a list of DJSWeekRewardInfo entries.
 */
using System.Collections.Generic;
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B5B每周前百名奖励返回
    /// </summary>
    public class S2C11611:MessageBase
    {
        public List<DJSWeekRewardInfo> WeekRewards;
        public S2C11611()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11611;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // As an out argument, WeekRewards is always assigned by this call, so each decode
            // replaces the earlier list.
            reader.ReadArray<DJSWeekRewardInfo>(out WeekRewards);
        }
    }
}
