/*
 * Serializes a reward entry as two unsigned ints, a name string and a list of ItemInfo, reading
 * them back in the same order.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// 跨服积分赛每日排位奖励子项
    /// </summary>
    public class DJSDayRewardInfo : MessageBase
    {
		public uint Id;
		public uint Score;
		public string Name;
		public List<ItemInfo> Rewards;

        public DJSDayRewardInfo()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteU32( this.Id );
			writer.WriteU32( this.Score );
			writer.WriteStr( this.Name, -1 );
			writer.WriteArray<ItemInfo>( this.Rewards );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			reader.ReadU32( ref this.Id );
			reader.ReadU32( ref this.Score );
			reader.ReadStr( ref this.Name, -1 );
			// The list comes last and is assigned through out, replacing any earlier Rewards list.
			reader.ReadArray<ItemInfo>( out this.Rewards );
        }
    }
}
