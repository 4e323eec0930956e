/*
 * Server message carrying the item exchange table as one array of ItemTradeConfigInfo entries,
 * filled by UnPackMsg.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 道具兑换表
    /// </summary>
    public class S2C11511 : MessageBase
    {
        /// <summary>
        /// Replaced wholesale through the out parameter on each UnPackMsg call, so entries from an
        /// earlier message are not merged in.
        /// </summary>
        public List<ItemTradeConfigInfo> Configs;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11511() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11511;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray(out Configs);
        }
    }
}
