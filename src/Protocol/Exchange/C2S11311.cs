/*
 * Builds a client request for a page of history: a start index, a count and a type, each a 32-bit
 * integer.
 */
using System;
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.Exchange
{
    /// <summary>
    /// 0x2bf2 兑换历史请求 CLIENT_ACT_EXCHANGE_HISTORY
    /// </summary>
    public class C2S11311:MessageBase
    {
        /// <summary>
        /// 起始下标
        /// </summary>
        public int Index;
        /// <summary>
        /// 数量
        /// </summary>
        public int Count;
        /// <summary>
        /// 类型
        /// </summary>
        public int Type;
        public C2S11311()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11311;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            // Written as index, count, type with no checks, so negative or zero values go out
            // unchanged.
            writer.WriteI32(Index);
            writer.WriteI32(Count);
            writer.WriteI32(Type);
        }
    }
}
