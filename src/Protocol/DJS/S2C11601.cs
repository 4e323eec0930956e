/*
 * Decodes a server message with a start rank, a count and a list of DJSWeekRankInfo entries, which
 * UnPackMsg fills into public fields.
 */
using System.Collections.Generic;
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B51排行榜 返回大家 DJS_MSG_96
    /// </summary>
    public class S2C11601:MessageBase
    {
        /// <summary>
        /// 开始名次
        /// </summary>
        public int BeginRank;
        /// <summary>
        /// 数量
        /// </summary>
        public int Count;
        /// <summary>
        /// 战魂排名信息
        /// </summary>
        public List<DJSWeekRankInfo> RankInfos;
        public S2C11601()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11601;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Reads must follow wire order: two 32-bit integers, then the array. Swapping any step
            // misreads every later field.
            reader.ReadI32(ref BeginRank);
            reader.ReadI32(ref Count);
            reader.ReadArray<DJSWeekRankInfo>(out RankInfos);

        }
    }
}
