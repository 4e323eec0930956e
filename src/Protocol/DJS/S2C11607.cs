/*
 * Decodes a server reply with today's score and rank as two signed 32-bit integers.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B57今日进度返回
    /// </summary>
    public class S2C11607:MessageBase
    {
        /// <summary>
        /// 今日积分
        /// </summary>
        public int DayScore;
        /// <summary>
        /// 今日排名
        /// </summary>
        public int DayRank;
        public S2C11607()
        {
    
        }

        public override uint GetMsgId()
        {
            return 11607;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Score is read before rank here, the reverse of the rank-then-score order that
            // S2C11605 reads.
            reader.ReadI32(ref DayScore);
            reader.ReadI32(ref DayRank);
        }
    }
}
