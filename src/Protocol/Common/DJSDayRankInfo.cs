/*
 * Serializes a daily rank entry of int, string and short fields, with PackMsg and UnPackMsg
 * sharing one order and width per field.
 */
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// 跨服积分赛每日排行榜子项
    /// </summary>
    public class DJSDayRankInfo : MessageBase
    {
		public int Uin;
		public string Name;
		public short FaceId;
		public int Score;
		public short Rank;
		public short Vip;

        public DJSDayRankInfo()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteI32( this.Uin );
			writer.WriteStr( this.Name, -1 );
			// FaceId, Rank and Vip are shorts and go through the 16-bit calls; using the 32-bit
			// calls on one side would misalign every later field.
			writer.WriteI16( this.FaceId );
			writer.WriteI32( this.Score );
			writer.WriteI16( this.Rank );
			writer.WriteI16( this.Vip );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			reader.ReadI32( ref this.Uin );
			reader.ReadStr( ref this.Name, -1 );
			reader.ReadI16( ref this.FaceId );
			reader.ReadI32( ref this.Score );
			reader.ReadI16( ref this.Rank );
			reader.ReadI16( ref this.Vip );
        }
    }
}
