/*
 * Client request to delete mails. Their ids go out as one array of unsigned integers, so several
 * mails can be deleted in a single message.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Mail
{
    /// <summary>
    /// 删除邮件
    /// </summary>
    public class C2S11402 : MessageBase
    {
        //邮件id
        public List<uint> Mails;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public C2S11402() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11402;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PackMsg(IByteArrayWriter writer)
        {
            // Mails must be set before PackMsg runs, since the list is passed straight to
            // WriteArray.
            writer.WriteArray(Mails);
        }
    }
}
