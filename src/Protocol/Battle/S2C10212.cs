/*
 * Decodes message 10212, whose whole body is one float that UnPackMsg reads into Time.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10212 : Core.Net.MessageBase
    {

        public System.Single Time;

        public S2C10212() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10212;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadFloat(ref Time);
        }
    }
}
