/*
 * Client request for one mail's attachment tags, sending only that mail's id as an unsigned
 * integer.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Mail
{
    /// <summary>
    /// 请求邮件附件标签
    /// </summary>
    public class C2S11404 : MessageBase
    {
        //邮件id
        public uint Id;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public C2S11404() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11404;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PackMsg(IByteArrayWriter writer)
        {
            // Unlike C2S11402 and C2S11403, this request takes a single id rather than an array.
            writer.WriteU32(Id);
        }
    }
}
