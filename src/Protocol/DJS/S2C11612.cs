/*
 * Decodes a server message carrying only a list of DJSWeekChampionInfo entries into Champions.
 */
using System.Collections.Generic;
using Protocol.Common;
using Core.Net;
using Core.IO;

namespace Protocol.DJS
{
    /// <summary>
    /// 0x2B5C冠军礼包返回
    /// </summary>
    public class S2C11612:MessageBase
    {
        public List<DJSWeekChampionInfo> Champions;
        public S2C11612()
        {
    
        }
        public override uint GetMsgId()
        {
            return 11612;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // As an out argument, Champions is always assigned by the call, discarding any earlier
            // list.
            reader.ReadArray<DJSWeekChampionInfo>(out Champions);
        }
    }
}
