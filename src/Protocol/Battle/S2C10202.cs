/*
 * Describes server message 10202, which UnPackMsg reads as two 32-bit integers, Uin and then
 * State.
 */
using Core.IO;
using Core.Net;


namespace Protocol.Battle
{
    public class S2C10202 : MessageBase
    {
        public int Uin;
        public int State;
        public override uint GetMsgId()
        {
            return 10202;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Uin);
            reader.ReadI32(ref State);
        }
    }
}
