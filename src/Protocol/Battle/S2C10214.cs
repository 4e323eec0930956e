/*
 * Decodes message 10214, whose body is only a list of BossSummonMonsterData. UnPackMsg assigns
 * Monsters through ReadArray's out parameter.
 */
using System.Collections.Generic;
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10214 : Core.Net.MessageBase
    {

        public List<BossSummonMonsterData> Monsters;

        public S2C10214() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10214;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray<BossSummonMonsterData>(out Monsters);
        }
    }
}
