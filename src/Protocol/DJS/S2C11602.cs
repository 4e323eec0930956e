using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B52积分信息 返回大家 DJS_MSG_97
    /// </summary>
    public class S2C11602:MessageBase
    {
        /// <summary>
        /// 当前积分
        /// </summary>
        public int CurScore;
        /// <summary>
        /// VIP加成=0的时候表示不能领取VIP加成
        /// </summary>
        public int VipAddtion;
        /// <summary>
        /// 当天最大积分
        /// </summary>
        public int DayMaxScore;
        /// <summary>
        /// 本周最大战魂
        /// </summary>
        public int WeekMaxScore;
        /// <summary>
        /// 免费购买次数 =1表示还可以免费购买
        /// </summary>
        public byte Finish;
        public S2C11602()
        {
        }

        public override uint GetMsgId()
        {
            return 11602;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Four 32-bit ints then one byte, in this exact order. The byte must stay last or the
            // ints are misread.
            reader.ReadI32(ref CurScore);
            reader.ReadI32(ref VipAddtion);
            reader.ReadI32(ref DayMaxScore);
            reader.ReadI32(ref WeekMaxScore);
			// Finish is a single byte. Per its doc, 1 means a free purchase is still available.
			reader.ReadByte(ref Finish);
        }
    }
}
