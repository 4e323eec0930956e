/*
 * Serializes a buff entry as three ints, Id, RemainTime then Param, in one order shared by both
 * methods.
 */
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// Buff信息
    /// </summary>
    public class BuffInfo : MessageBase
    {
		public int Id;
		public int RemainTime;
		public int Param;

        public BuffInfo()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteI32( this.Id );
			writer.WriteI32( this.RemainTime );
			writer.WriteI32( this.Param );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			// Read order mirrors PackMsg; with three ints of the same type, any reorder would pass
			// without error but mix up the values.
			reader.ReadI32( ref this.Id );
			reader.ReadI32( ref this.RemainTime );
			reader.ReadI32( ref this.Param );
        }
    }
}
