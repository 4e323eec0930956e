using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B59同步信息
    /// </summary>
    public class S2C11609:MessageBase
    {
        /// <summary>
        /// 今日积分
        /// </summary>
        public int DayScore;
        /// <summary>
        /// 今日排名
        /// </summary>
        public int DayRank;
        /// <summary>
        /// 上周周排名
        /// </summary>
        public int WeekRank;
        /// <summary>
        /// 战斗时间开启时间
        /// </summary>
        public int BeginDate;
        /// <summary>
        /// 战斗时间结束时间
        /// </summary>
        public int EndDate;
        /// <summary>
        /// 剩余挑战次数
        /// </summary>
        public int BulletCount;
        /// <summary>
        /// 是否可以免费购买 同步购买完需要同步协议1(0不能1可以)
        /// </summary>
        public byte FreeBuyBullet;
        /// <summary>
        /// 玩法是否开启
        /// </summary>
        public byte Start;
        /// <summary>
        /// 离开始或副本关闭还有多长时间
        /// </summary>
        public int Interval;
        public S2C11609()
        {
        }
        public override uint GetMsgId()
        {
            return 11609;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Six ints, two bytes, then a final int. The bytes sit between ints, so any reorder
            // misaligns every later field.
            reader.ReadI32(ref DayScore);
            reader.ReadI32(ref DayRank);
            // Per its doc, WeekRank is last week's rank, unlike the current-week rank in S2C11608.
            reader.ReadI32(ref WeekRank);
            reader.ReadI32(ref BeginDate);
            reader.ReadI32(ref EndDate);
            reader.ReadI32(ref BulletCount);
            reader.ReadByte(ref FreeBuyBullet);
            reader.ReadByte(ref Start);
            // Interval is the time left until the mode opens or closes.
            reader.ReadI32(ref Interval);
        }
    }
}
