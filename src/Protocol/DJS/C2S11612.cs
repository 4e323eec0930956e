/*
 * Defines message 11612 with an empty body. GetMsgId returns the id, and PackMsg writes nothing.
 */
namespace Protocol.DJS
{
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class C2S11612 : MessageBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S11612()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId()
		{
			return 11612u;
		}

		/// <summary>
		/// This type has no fields, so there is nothing to pack.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
		}
	}
}
