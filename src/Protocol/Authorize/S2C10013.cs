/*
 * Describes server message 10013, whose payload is one list read by ReadArray into RoomListCfg, a
 * field that shares its name with its element type.
 */
using Core.IO;
using Core.Net;
using Protocol.Common;
using System.Collections.Generic;

namespace Protocol.Authorize
{
    public class S2C10013 : MessageBase
    {
        public List<RoomListCfg> RoomListCfg;

        public override uint GetMsgId()
        {
            return 10013;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray(out RoomListCfg);
        }
    }
}
