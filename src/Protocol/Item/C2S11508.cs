/*
 * Client request for a slice of the ranking list, packed by PackMsg as two signed integers.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 请求排行榜信息
    /// </summary>
    public class C2S11508 : MessageBase
    {
        /// <summary>
        /// First rank of the requested slice, written before Count.
        /// </summary>
        public int BeginRank;
        
        public int Count;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public C2S11508() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11508;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PackMsg(IByteArrayWriter writer)
        {
            // The write order sets the wire layout: BeginRank, then Count. S2C11508 reads its own
            // two integers back in the same order.
            writer.WriteI32(BeginRank);
            writer.WriteI32(Count);
        }
    }
}
