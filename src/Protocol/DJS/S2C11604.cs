/*
 * Decodes a server reply to a challenge with two signed 32-bit values: a result code and a
 * remaining count.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B54挑战关卡返回
    /// </summary>
    public class S2C11604:MessageBase
    {
        /// <summary>
        /// 挑战结果 =0失败,=1成功
        /// </summary>
        public int Result;
        /// <summary>
        /// 剩余挑战 =-1表示无限挑战次数
        /// </summary>
        public int BulletCount;
        public S2C11604()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11604;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            // Read as signed so the documented -1 for unlimited challenges survives decoding.
            reader.ReadI32(ref BulletCount);

        }
    }
}
