/*
 * Decodes message 10219 as five 32-bit integers: Uin, InsId, Type, Value and Diamond.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10219 : Core.Net.MessageBase
    {

        public System.Int32 Uin;
        public System.Int32 InsId;
        public System.Int32 Type;
        public System.Int32 Value;
        public System.Int32 Diamond;

        public S2C10219() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10219;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Uin);
            reader.ReadI32(ref InsId);
            // Type, Value and Diamond are also the last three integers that messages 10228 and
            // 10229 read, after their Monsters list.
            reader.ReadI32(ref Type);
            reader.ReadI32(ref Value);
            reader.ReadI32(ref Diamond);
        }
    }
}
