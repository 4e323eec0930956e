/*
 * Server message with one page of gift records: a start index, a record count, and the
 * ItemGiveInfo records from that index onward.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 赠送记录
    /// </summary>
    public class S2C11506 : MessageBase
    {
        //开始下标
        public int BeginIndex;
        
        //记录总个数
        public int Count;
        
        //从begin开始的赠送记录
        public List<ItemGiveInfo> Gives;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11506() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11506;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Count is read separately from the array, so it need not equal Gives.Count. For
            // example, BeginIndex 20 with ten entries and a Count of 45 leaves 15 records past
            // this page.
            reader.ReadI32(ref BeginIndex);
            reader.ReadI32(ref Count);
            reader.ReadArray(out Gives);
        }
    }
}
