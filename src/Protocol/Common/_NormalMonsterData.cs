/*
 * Serializes one monster's state as seven fields, with ints and floats interleaved, and UnPackMsg
 * reads them back in the order PackMsg writes them.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    public class NormalMonsterData : MessageBase
    {
        public int InsId;
        public int Id;
        public int Path;
        public int WpId;
        public float Time;
        public int State;
        public float Speed;
        
        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(InsId);
            writer.WriteI32(Id);
            writer.WriteI32(Path);
            writer.WriteI32(WpId);
            // Time and Speed use the float calls while the other fields use I32 calls. The reader
            // mirrors this at the same positions, so a type change must be made in both methods.
            writer.WriteFloat(Time);
            writer.WriteI32(State);
            writer.WriteFloat(Speed);
        }
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref InsId);
            reader.ReadI32(ref Id);
            reader.ReadI32(ref Path);
            reader.ReadI32(ref WpId);
            reader.ReadFloat(ref Time);
            reader.ReadI32(ref State);
            reader.ReadFloat(ref Speed);
        }
    }
}
