/*
 * Holds one address entry and serializes it as an int id followed by three strings, using the same
 * order for writing and reading.
 */
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// 收获地址信息
    /// </summary>
    public class AddressInfo : MessageBase
    {
		public int AdrId;
		public string Address;
		public string Name;
		public string PhoneNum;

        public AddressInfo()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			// Order must mirror UnPackMsg: the three strings share one encoding, so a swap would
			// not fail but would fill the wrong fields.
			writer.WriteI32( this.AdrId );
			writer.WriteStr( this.Address, -1 );
			writer.WriteStr( this.Name, -1 );
			writer.WriteStr( this.PhoneNum, -1 );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			reader.ReadI32( ref this.AdrId );
			reader.ReadStr( ref this.Address, -1 );
			reader.ReadStr( ref this.Name, -1 );
			reader.ReadStr( ref this.PhoneNum, -1 );
        }
    }
}
