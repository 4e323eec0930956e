/*
 * Client request that puts up a sale message: the text Content, followed by an integer flag saying
 * whether it should keep being sent.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 抛售
    /// </summary>
    public class C2S11510 : MessageBase
    {
        //抛售内容
        public string Content;
        
        //是否需要不停发送抛售内容
        public int BStillSend;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public C2S11510() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11510;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PackMsg(IByteArrayWriter writer)
        {
            // The string goes before the integer flag, so whatever reads this message must take
            // them in the same order.
            writer.WriteStr(Content, -1);
            writer.WriteI32(BStillSend);
        }
    }
}
