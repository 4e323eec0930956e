/*
 * Decodes a server reply to claiming a score bonus: the current score and the bonus amount, each a
 * signed 32-bit integer.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B56积分加成领取返回
    /// </summary>
    public class S2C11606:MessageBase
    {
        /// <summary>
        ///当前积分 
        /// </summary>
        public int CurScore;
        /// <summary>
        ///加成增加的积分 
        /// </summary>
        public int Score;
        public S2C11606()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11606;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The current score comes first on the wire, then the added amount. Both overwrite any
            // earlier values.
            reader.ReadI32(ref CurScore);
            reader.ReadI32(ref Score);
        }
    }
}
