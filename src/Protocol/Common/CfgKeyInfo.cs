/*
 * Serializes an int Id followed by a list of CfgKeyData entries, reading them back in the same
 * order.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// 系统选项配置
    /// </summary>
    public class CfgKeyInfo : MessageBase
    {
		public int Id;
		public List<CfgKeyData> KeyData;

        public CfgKeyInfo()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteI32( this.Id );
			writer.WriteArray<CfgKeyData>( this.KeyData );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			reader.ReadI32( ref this.Id );
			// Assigns KeyData through an out argument, so any list held before the call is
			// replaced rather than appended to.
			reader.ReadArray<CfgKeyData>( out this.KeyData );
        }
    }
}
