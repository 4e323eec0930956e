/*
 * Serializes four ints (Uin, InsId, Id, BossActive) followed by six floats, Time then R1 to R5,
 * writing and reading the fields in one shared order.
 */
using System.Net.Sockets;
using Core.IO;
using Core.Net;

namespace Protocol.Common

{
    public class BossSummonMonsterData : MessageBase
    {
		public int Uin;
		public int InsId;
		public int Id;
		public int BossActive;
		public float Time;
		public float R1;
		public float R2;
		public float R3;
		public float R4;
		public float R5;

        public BossSummonMonsterData()
        {

        }

        public override void PackMsg( IByteArrayWriter writer )
        {
			writer.WriteI32( this.Uin );
			writer.WriteI32( this.InsId );
			writer.WriteI32( this.Id );
			writer.WriteI32( this.BossActive );
			// Time is the first float, so it sits between BossActive and R1 in the packed data;
			// inserting a field anywhere shifts every later value.
			writer.WriteFloat( this.Time );
			writer.WriteFloat( this.R1 );
			writer.WriteFloat( this.R2 );
			writer.WriteFloat( this.R3 );
			writer.WriteFloat( this.R4 );
			writer.WriteFloat( this.R5 );
        }

        public override void UnPackMsg( IByteArrayReader reader )
        {
			reader.ReadI32( ref this.Uin );
			reader.ReadI32( ref this.InsId );
			reader.ReadI32( ref this.Id );
			reader.ReadI32( ref this.BossActive );
			// Must stay in step with PackMsg: reading R1 before Time would swap their values
			// without any error.
			reader.ReadFloat( ref this.Time );
			reader.ReadFloat( ref this.R1 );
			reader.ReadFloat( ref this.R2 );
			reader.ReadFloat( ref this.R3 );
			reader.ReadFloat( ref this.R4 );
			reader.ReadFloat( ref this.R5 );
        }
    }
}
