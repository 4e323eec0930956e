/*
 * Server push of newly arrived mails, carried as one array of MailInfo entries in the same form as
 * the full list in S2C11400.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Runtime.CompilerServices;

namespace Protocol.Mail
{
    /// <summary>
    /// 新邮件通知
    /// </summary>
    public class S2C11401 : MessageBase
    {
        //收到的新邮件列表
        public List<MailInfo> Mails;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11401() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11401;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // This holds only the new mails. Merging them into a list received from S2C11400 is
            // left to the code that handles this message.
            reader.ReadArray(out Mails);
        }
    }
}
