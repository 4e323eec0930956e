/*
 * Packs and unpacks a rank and score as two unsigned ints, Rank first, with read order mirroring
 * write order.
 */
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// 跨服积分赛排行榜数据
    /// </summary>
    public class DJSRankInfo : MessageBase
    {
		public uint Rank;
		public uint Score;

        public DJSRankInfo()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteU32( this.Rank );
			writer.WriteU32( this.Score );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			// Uses the unsigned calls to match the uint fields written by PackMsg.
			reader.ReadU32( ref this.Rank );
			reader.ReadU32( ref this.Score );
        }
    }
}
