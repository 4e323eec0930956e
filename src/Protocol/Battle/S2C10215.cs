/*
 * Decodes message 10215 as seven values in a fixed sequence: four 32-bit integers (InsId, Id,
 * Path, WpId), the float FastTime, the integer ErrTime, and the float Speed.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10215 : Core.Net.MessageBase
    {

        public System.Int32 InsId;
        public System.Int32 Id;
        public System.Int32 Path;
        public System.Int32 WpId;
        public System.Single FastTime;
        public System.Int32 ErrTime;
        public System.Single Speed;

        public S2C10215() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10215;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Integer and float reads alternate at the end of this list. Swapping FastTime and
            // ErrTime would read float bits as an integer and integer bits as a float.
            reader.ReadI32(ref InsId);
            reader.ReadI32(ref Id);
            reader.ReadI32(ref Path);
            reader.ReadI32(ref WpId);
            reader.ReadFloat(ref FastTime);
            reader.ReadI32(ref ErrTime);
            reader.ReadFloat(ref Speed);
        }
    }
}
