/*
 * Builds message 11600, whose body is BeginRank followed by Count as two 32-bit integers. The
 * class overrides only GetMsgId and PackMsg.
 */
namespace Protocol.DJS
{
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class C2S11600 : MessageBase
	{
		public int BeginRank;
		
		public int Count;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S11600()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId()
		{
			// S2C11600 returns this same id from its own GetMsgId.
			return 11600u;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(this.BeginRank);
			writer.WriteI32(this.Count);
		}
	}
}
