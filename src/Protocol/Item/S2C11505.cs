/*
 * Server reply to an exchange, carrying a signed result, the item id and the item count. It has
 * the same shape as S2C11504 without the recipient uin.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 兑换
    /// </summary>
    public class S2C11505 : MessageBase
    {
        //结果
        public int Result;
        
        //道具ID
        public uint ItemId;
        
        //道具个数
        public uint Count;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11505() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11505;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Result is signed while ItemId and Count are unsigned, so a negative code fits Result
            // but a count can never be below zero.
            reader.ReadI32(ref Result);
            reader.ReadU32(ref ItemId);
            reader.ReadU32(ref Count);
        }
    }
}
