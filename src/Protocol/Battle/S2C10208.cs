/*
 * Decodes message 10208: a 32-bit ShootTime, then a list of BossShootData.
 */
using System.Collections.Generic;
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10208 : Core.Net.MessageBase
    {

        public System.Int32 ShootTime;
        public List<BossShootData> ShootList;

        public S2C10208() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10208;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // ShootTime is read before the list because the reader advances in order and the list
            // follows it in the message body.
            reader.ReadI32(ref ShootTime);
            reader.ReadArray<BossShootData>(out ShootList);
        }
    }
}
