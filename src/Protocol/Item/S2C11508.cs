/*
 * Server reply with a slice of the ranking list: the first rank, a count, and the rank entries as
 * DanTouRankInfo. The two integers come in the same order that C2S11508 sends them.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 排行榜信息
    /// </summary>
    public class S2C11508 : MessageBase
    {
        //开始排名
        public int BeginRank;
        
        //数量
        public int Count;
        
        public List<DanTouRankInfo> RankInfos;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11508() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11508;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref BeginRank);
            reader.ReadI32(ref Count);
            // The array follows the two integers. RankInfos.Count and Count are read
            // independently, so code that walks the entries should rely on the list's own length.
            reader.ReadArray(out RankInfos);
        }
    }
}
