/*
 * Decodes a server reply to buying challenge attempts: five signed 32-bit integers, which
 * UnPackMsg fills in a fixed order.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B55购买挑战次数返回
    /// </summary>
    public class S2C11605:MessageBase
    {
        /// <summary>
        ///剩余挑战次数 
        /// </summary>
        public int BulletCount;
        /// <summary>
        ///今日排名 
        /// </summary>
        public int DayRank;
        /// <summary>
        /// 今日积分
        /// </summary>
        public int DayScore;
        /// <summary>
        /// 每日重置时间, 单位(分)
        /// </summary>
        public int DayResetInterval;
        /// <summary>
        /// 当前积分
        /// </summary>
        public int CurScore;
        public S2C11605()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11605;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The order is remaining count, daily rank, daily score, reset interval, current
            // score. The sender must use this same order, since nothing on the wire labels the
            // values.
            reader.ReadI32(ref BulletCount);
            reader.ReadI32(ref DayRank);
            reader.ReadI32(ref DayScore);
            // The value is stored as received, with no conversion, so callers get the raw minute
            // count.
            reader.ReadI32(ref DayResetInterval);
            reader.ReadI32(ref CurScore);
        }
    }
}
