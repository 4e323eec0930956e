/*
 * Carries a Type and Step pair as two 32-bit integers. PackMsg writes them and UnPackMsg reads
 * them back, Type first, then Step.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class UserGuideInfo : MessageBase
	{
		public int Type;
		
		public int Step;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserGuideInfo()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(this.Type);
			writer.WriteI32(this.Step);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			// Both fields have the same width, so reading Step before Type would silently swap the
			// two values.
			reader.ReadI32(ref this.Type);
			reader.ReadI32(ref this.Step);
		}
	}
}
