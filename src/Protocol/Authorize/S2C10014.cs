/*
 * Describes server message 10014, whose payload is one list read by ReadArray into OnlineAwardCfg,
 * a field that shares its name with its element type.
 */
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Collections.Generic;


namespace Protocol.Authorize
{
    public class S2C10014 : MessageBase
    {
        public List<OnlineAwardCfg> OnlineAwardCfg;

        public override uint GetMsgId()
        {
            return 10014;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray(out OnlineAwardCfg);
        }
    }
}
