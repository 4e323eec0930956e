/*
 * Server reply to a gift, carrying a signed result followed by the recipient's uin, the item id
 * and the item count. UnPackMsg reads them in that order.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 赠送
    /// </summary>
    public class S2C11504 : MessageBase
    {
        //结果
        public int Result;
        
        //送给谁
        public uint Uin;
        
        //赠送的道具ID
        public uint ItemId;
        
        //赠送的道具个数
        public uint Count;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11504() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11504;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The reads follow the field order. If the three unsigned reads after Result were
            // swapped, each value would land in the wrong field.
            reader.ReadI32(ref Result);
            reader.ReadU32(ref Uin);
            reader.ReadU32(ref ItemId);
            reader.ReadU32(ref Count);
        }
    }
}
