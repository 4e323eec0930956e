/*
 * Decodes message 10218: a list of integer InsId values, then four floats X, Y, Z and W.
 */
using System.Collections.Generic;
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10218 : Core.Net.MessageBase
    {

        public List<System.Int32> InsId;
        public System.Single X;
        public System.Single Y;
        public System.Single Z;
        public System.Single W;

        public S2C10218() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10218;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray<System.Int32>(out InsId);
            // The four floats come after the list, so they are read only once ReadArray has
            // returned. Reading them first would take their bytes from the list data.
            reader.ReadFloat(ref X);
            reader.ReadFloat(ref Y);
            reader.ReadFloat(ref Z);
            reader.ReadFloat(ref W);
        }
    }
}
