/*
 * Decodes message 10206 as three 32-bit integers, read in the order Gold, UserGold, Uin. Changing
 * that order would put each value into the wrong field.
 */
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10206 : Core.Net.MessageBase
    {

        public System.Int32 Gold;
        public System.Int32 UserGold;
        public System.Int32 Uin;

        public S2C10206() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10206;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Gold);
            reader.ReadI32(ref UserGold);
            reader.ReadI32(ref Uin);
        }
    }
}
