/*
 * Client request to claim mail attachments. Its body is the same as C2S11402, one array of
 * unsigned mail ids, and only the message id 11403 differs.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Mail
{
    /// <summary>
    /// 领取邮件附件
    /// </summary>
    public class C2S11403 : MessageBase
    {
        //邮件ids
        public List<uint> Mails;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public C2S11403() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11403;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PackMsg(IByteArrayWriter writer)
        {
            // Only Mails is written, so the body holds nothing besides the id array.
            writer.WriteArray(Mails);
        }
    }
}
