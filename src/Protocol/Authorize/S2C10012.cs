/*
 * Describes server message 10012, whose whole payload is one list of SysSwitchInfo entries;
 * UnPackMsg assigns it to SwitchInfo through ReadArray's out parameter.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;

namespace Protocol.Authorize
{
    public class S2C10012 : MessageBase
    {
        public List<SysSwitchInfo> SwitchInfo;

        public override uint GetMsgId()
        {
            return 10012;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray(out SwitchInfo);
        }
    }
}
