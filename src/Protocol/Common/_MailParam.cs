/*
 * Serializes a single key/value string pair, key first. Both methods pass the same length argument
 * for both strings and must keep that argument and the order in step.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class MailParam : MessageBase
    {
        public string ParamKey;
        public string ParamValue;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteStr(ParamKey, -1);
            writer.WriteStr(ParamValue, -1);
        }
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadStr(ref ParamKey, -1);
            reader.ReadStr(ref ParamValue, -1);
        }
    }
}
