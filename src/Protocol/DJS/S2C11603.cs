/*
 * Decodes a server message holding an unsigned rank total followed by a list of DJSRankInfo
 * entries.
 */
using System.Collections.Generic;
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B53进度排行返回
    /// </summary>
    public class S2C11603:MessageBase
    {
        /// <summary>
        /// 排行总数
        /// </summary>
        public uint RankTotalSize;
        /// <summary>
        /// 排行榜信息
        /// </summary>
        public List<DJSRankInfo> RankInfos;
        public S2C11603()
        {
        }

        public override uint GetMsgId()
        {
            return 11603;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // RankTotalSize is read as an unsigned 32-bit value and must come before the array,
            // matching the sender's byte order.
            reader.ReadU32(ref RankTotalSize);
            reader.ReadArray<DJSRankInfo>(out RankInfos);
        }
    }
}
