/*
 * Serializes a weekly champion record as four unsigned ints (Week, BeginDate, EndDate, Score),
 * then a name string and a short FaceId, with both methods following that order.
 */
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// 跨服积分赛周冠军数据
    /// </summary>
    public class DJSWeekChampionInfo : MessageBase
    {
		public uint Week;
		public uint BeginDate;
		public uint EndDate;
		public uint Score;
		public string Name;
		public short FaceId;

        public DJSWeekChampionInfo()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteU32( this.Week );
			writer.WriteU32( this.BeginDate );
			writer.WriteU32( this.EndDate );
			writer.WriteU32( this.Score );
			writer.WriteStr( this.Name, -1 );
			// FaceId is a short and goes through WriteI16, matched by ReadI16 in UnPackMsg; using
			// a 32-bit call on one side would shift the data.
			writer.WriteI16( this.FaceId );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			reader.ReadU32( ref this.Week );
			reader.ReadU32( ref this.BeginDate );
			reader.ReadU32( ref this.EndDate );
			reader.ReadU32( ref this.Score );
			reader.ReadStr( ref this.Name, -1 );
			reader.ReadI16( ref this.FaceId );
        }
    }
}
