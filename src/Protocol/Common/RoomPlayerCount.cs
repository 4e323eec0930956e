/*
 * Carries a room's player count as a message body. PackMsg writes RoomId and then PlayerCount as
 * 32-bit integers, and UnPackMsg reads them back into the same fields in the same order.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class RoomPlayerCount : MessageBase
	{
		public int RoomId;
		
		public int PlayerCount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoomPlayerCount()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			// This write order sets the layout of the body. UnPackMsg must read the fields in
			// exactly this order, or each value lands in the other field.
			writer.WriteI32(this.RoomId);
			writer.WriteI32(this.PlayerCount);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref this.RoomId);
			reader.ReadI32(ref this.PlayerCount);
		}
	}
}
