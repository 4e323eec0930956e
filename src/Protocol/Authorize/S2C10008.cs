/*
 * Describes server message 10008 with two strings, LastLoginLocation and then CurLoginLocation,
 * read in that order; swapping the reads would swap the values.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Authorize
{
    public class S2C10008 : MessageBase
    {
        public string LastLoginLocation;
        public string CurLoginLocation;

        public override uint GetMsgId()
        {
            return 10008;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadStr(ref LastLoginLocation, -1);
            reader.ReadStr(ref CurLoginLocation, -1);
        }
    }
}
