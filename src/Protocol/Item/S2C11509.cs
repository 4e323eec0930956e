/*
 * Server reply carrying a player's uin and nickname, read as an unsigned integer and then a
 * string. Because the uin comes back with the name, several outstanding C2S11509 lookups can be
 * told apart.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 玩家昵称
    /// </summary>
    public class S2C11509 : MessageBase
    {
        //玩家uin
        public uint Uin;
        
        //玩家名称
        public string Name;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public S2C11509() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11509;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadU32(ref Uin);
            reader.ReadStr(ref Name, -1);
        }
    }
}
