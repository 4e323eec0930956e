/*
 * Server message that gives the mall discount percentage as one unsigned 16-bit value.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 商城打折信息
    /// </summary>
    public class S2C11503 : MessageBase
    {
        //商城打折百分比
        public ushort Rate;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11503() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11503;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // As a ushort, Rate can be anything from 0 to 65535. Nothing here limits it to 100 or
            // rejects larger values.
            reader.ReadU16(ref Rate);
        }
    }
}
