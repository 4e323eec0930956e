/*
 * Decodes a server message whose whole payload is one list of DJSDayRewardInfo entries.
 */
using System.Collections.Generic;
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B5A每日前百名奖励返回
    /// </summary>
    public class S2C11610:MessageBase
    {
        public List<DJSDayRewardInfo> DayRewards;
        public S2C11610()
        {
        }
        public override uint GetMsgId()
        {
            return 11610;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Because the list is an out argument, the call must assign it, replacing any previous
            // list.
            reader.ReadArray<DJSDayRewardInfo>(out DayRewards);
        }
    }
}
