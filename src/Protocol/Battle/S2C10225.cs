/*
 * Decodes message 10225: a list of UserEventRankData entries, which ReadArray assigns to UserList
 * through its out parameter.
 */
using System.Collections.Generic;
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10225 : Core.Net.MessageBase
    {

        public List<UserEventRankData> UserList;

        public S2C10225() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10225;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray<UserEventRankData>(out UserList);
        }
    }
}
