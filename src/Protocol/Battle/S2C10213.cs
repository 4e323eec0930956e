/*
 * Decodes message 10213, whose body is only a list of SummonMonsterData. UnPackMsg assigns
 * Monsters through ReadArray's out parameter.
 */
using System.Collections.Generic;
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10213 : Core.Net.MessageBase
    {

        public List<SummonMonsterData> Monsters;

        public S2C10213() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10213;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadArray<SummonMonsterData>(out Monsters);
        }
    }
}
