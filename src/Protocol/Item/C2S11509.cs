/*
 * Client request that asks for one player's nickname and carries only that player's uin as an
 * unsigned integer. S2C11509 shares id 11509 and reads a uin back together with a name.
 */
using Core.IO;
using Core.Net;
using System.Runtime.CompilerServices;

namespace Protocol.Item
{
    /// <summary>
    /// 查询玩家昵称
    /// </summary>
    public class C2S11509 : MessageBase
    {
        //玩家uin
        public uint Uin;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public C2S11509() {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override uint GetMsgId()
        {
            return 11509;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PackMsg(IByteArrayWriter writer)
        {
            // The whole payload is this single value.
            writer.WriteU32(Uin);
        }
    }
}
