/*
 * Holds one key/value option as two ints and serializes them key first; CfgKeyInfo packs lists of
 * these.
 */
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// ClientOptions配置
    /// </summary>
    public class CfgKeyData : MessageBase
    {
		public int Key;
		public int Value;

        public CfgKeyData()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteI32( this.Key );
			writer.WriteI32( this.Value );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			// Mirrors PackMsg order so Key and Value are not swapped on read.
			reader.ReadI32( ref this.Key );
			reader.ReadI32( ref this.Value );
        }
    }
}
