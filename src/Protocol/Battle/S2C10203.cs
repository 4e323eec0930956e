/*
 * Decodes server message 10203. UnPackMsg fills the public fields from an IByteArrayReader: seven
 * scalar values, then two lists. GetMsgId returns the constant that links this class to that
 * layout. The reader is sequential, so the reads must follow exactly this order, with EventTime
 * the only float among the integers.
 */
using System.Collections.Generic;
using Core.IO;
using Protocol.Common;

namespace Protocol.Battle
{
    public class S2C10203 : Core.Net.MessageBase
    {

        public System.Int32 UserGold;
        public System.Int32 Gem;
        public System.Int32 Rank;
        public System.Int32 EventId;
        public System.Int32 TaskFinish;
        public System.Single EventTime;
        public System.Int32 Medal;
        public List<GameUserData> OtherUser;
        public List<NormalMonsterData> Monsters;

        public S2C10203() : base()
        {
        }

        public override uint GetMsgId()
        {
            return 10203;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref UserGold);
            reader.ReadI32(ref Gem);
            reader.ReadI32(ref Rank);
            reader.ReadI32(ref EventId);
            reader.ReadI32(ref TaskFinish);
            reader.ReadFloat(ref EventTime);
            reader.ReadI32(ref Medal);
            // The two lists come after every scalar. Because ReadArray takes an out parameter, it
            // must assign OtherUser and Monsters itself rather than add to lists that are already
            // there.
            reader.ReadArray<GameUserData>(out OtherUser);
            reader.ReadArray<NormalMonsterData>(out Monsters);
        }
    }
}
