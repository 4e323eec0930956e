/*
 * Server reply to a sale request, carrying only a signed return code; C2S11510 uses the same id,
 * 11510.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 抛售结果
    /// </summary>
    public class S2C11510 : MessageBase
    {
        //返回码
        public int Result;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11510() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11510;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The whole body is this one integer, and this class gives no meaning to any of its
            // values.
            reader.ReadI32(ref Result);
        }
    }
}
