/*
 * Server reply to using an item, holding one signed result code that UnPackMsg reads.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 使用
    /// </summary>
    public class S2C11501 : MessageBase
    {
        //结果（0：成功1 代表已领取过不能重复领取b 点券商品不足c copy退出）
        public int Result;
        
        /// <summary>
        /// NoInlining on each member keeps the JIT from inlining these calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11501() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11501;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Result is the only field, so the message body is this one integer.
            reader.ReadI32(ref Result);
        }
    }
}
