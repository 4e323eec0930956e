/*
 * Serializes four 32-bit integers: Uin, UserGold, RankPoint and Medal. PackMsg and UnPackMsg visit
 * them in the same order.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class UserEventRankData : MessageBase
	{
		public int Uin;
		
		public int UserGold;
		
		public int RankPoint;
		
		public int Medal;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserEventRankData()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			// Every field is an int of the same width. If this order and the one in UnPackMsg ever
			// differ, the read does not fail; it quietly swaps values between fields.
			writer.WriteI32(this.Uin);
			writer.WriteI32(this.UserGold);
			writer.WriteI32(this.RankPoint);
			writer.WriteI32(this.Medal);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref this.Uin);
			reader.ReadI32(ref this.UserGold);
			reader.ReadI32(ref this.RankPoint);
			reader.ReadI32(ref this.Medal);
		}
	}
}
