/*
 * Decodes a server reply with this week's score and rank, each a signed 32-bit integer.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B58本周进度返回
    /// </summary>
    public class S2C11608:MessageBase
    {
        /// <summary>
        /// 本周战魂
        /// </summary>
        public int WeekScore;
        /// <summary>
        /// 本周排名
        /// </summary>
        public int WeekRank;
        public S2C11608()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11608;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Score is read before rank, and both reads overwrite the fields whenever UnPackMsg
            // runs.
            reader.ReadI32(ref WeekScore);
            reader.ReadI32(ref WeekRank);
        }
    }
}
