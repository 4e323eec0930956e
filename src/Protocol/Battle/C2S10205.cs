/*
 * Describes client message 10205, whose only content is the InsId list of integers, written by
 * PackMsg through WriteArray.
 */
using Core.IO;
using Core.Net;
using System.Collections.Generic;

namespace Protocol.Battle
{
    public class C2S10205 : MessageBase
    {
        public List<int> InsId;
        public override uint GetMsgId()
        {
            return 10205;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteArray(InsId);
        }
    }
}
