/*
 * Decodes message 10229, whose fields, types and order are the same as message 10228. Only the id
 * from GetMsgId tells the two classes apart.
 */
using System.Collections.Generic;
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10229 : Core.Net.MessageBase
    {

        public System.Int32 Uin;
        public System.Int32 InsId;
        public List<System.Int32> Monsters;
        public System.Int32 Type;
        public System.Int32 Value;
        public System.Int32 Diamond;

        public S2C10229() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10229;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Uin);
            reader.ReadI32(ref InsId);
            // The list comes in the middle of the message. It must be read between InsId and Type,
            // or every value after it would be taken from the wrong bytes.
            reader.ReadArray<System.Int32>(out Monsters);
            reader.ReadI32(ref Type);
            reader.ReadI32(ref Value);
            reader.ReadI32(ref Diamond);
        }
    }
}
