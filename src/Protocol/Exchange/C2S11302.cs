/*
 * Builds a client request carrying a password string followed by Code as a 32-bit integer.
 */
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2be6 物品兑换 CLIENT_ACT_EXCHANGE
    /// </summary>
    public class C2S11302:MessageBase
    {
        /// <summary>
        /// 密保密码md5
        /// </summary>
        public string Pwd;
        public int Code;
        public C2S11302()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11302;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            // The string comes first here, unlike C2S11301 where the integer leads. Keep this
            // order in step with the receiver.
            writer.WriteStr(Pwd);
            writer.WriteI32(Code);
        }
    }
}
