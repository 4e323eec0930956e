/*
 * Packs and unpacks a type/count pair as two ints, Type first, the same layout CurrencyInfo uses.
 */
using System;
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    /// <summary>
    /// 领奖数据
    /// </summary>
    public class AwardData : MessageBase
    {
		public int Type;
		public int Count;

        public AwardData()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteI32( this.Type );
			writer.WriteI32( this.Count );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			// Reads in the order PackMsg writes; both are ints, so a swap would go unnoticed.
			reader.ReadI32( ref this.Type );
			reader.ReadI32( ref this.Count );
        }
    }
}
