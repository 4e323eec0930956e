/*
 * Server message with the full mail list, decoded by UnPackMsg as one array of MailInfo entries.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Runtime.CompilerServices;

namespace Protocol.Mail
{
    /// <summary>
    /// 返回的所有邮件列表
    /// </summary>
    public class S2C11400 : MessageBase
    {
        public List<MailInfo> Mails;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11400() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11400;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // S2C11401 uses the same MailInfo element type. Here the array stands for every mail,
            // so Mails replaces whatever list was held before.
            reader.ReadArray(out Mails);
        }
    }
}
