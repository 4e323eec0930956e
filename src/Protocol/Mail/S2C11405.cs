/*
 * Server reply to a claim of mail attachments, giving a signed result code and then the id of the
 * mail it concerns.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Mail
{
    /// <summary>
    /// 领取邮件附件应答
    /// </summary>
    public class S2C11405 : MessageBase
    {
        //0，1附件领取成功，2邮件已经领取，3领取邮件列表为空
        public int Result;
        
        //领取的邮件id
        public uint Id;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11405() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11405;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Result comes before Id on the wire. Each reply names a single mail, even though
            // C2S11403 can list several.
            reader.ReadI32(ref Result);
            reader.ReadU32(ref Id);
        }
    }
}
