/*
 * Server message with the shop list, decoded as one array of ItemInfo entries, the same element
 * type that S2C11500 uses for the item list.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 商店列表
    /// </summary>
    public class S2C11502 : MessageBase
    {
        //按折扣率排序
        public List<ItemInfo> Items;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11502() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11502;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // UnPackMsg does no sorting, so any ordering of Items comes from the data as it was
            // read.
            reader.ReadArray(out Items);
        }
    }
}
