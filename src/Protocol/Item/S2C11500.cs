/*
 * Server message that carries the item list as one array of ItemInfo entries, filled by UnPackMsg.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 道具列表
    /// </summary>
    public class S2C11500 : MessageBase
    {
        //道具列表
        public List<ItemInfo> Items;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11500() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11500;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Items is assigned through an out parameter, so any list held before the call is
            // replaced rather than added to.
            reader.ReadArray(out Items);
        }
    }
}
