/*
 * Carries a task entry as two 32-bit integers, Id and then Progress. PackMsg writes them and
 * UnPackMsg reads them in that same order.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class UserTaskInfo : MessageBase
	{
		public int Id;
		
		public int Progress;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserTaskInfo()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(this.Id);
			writer.WriteI32(this.Progress);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			// Both fields have the same width, so this order must match PackMsg, or Id and
			// Progress come back swapped.
			reader.ReadI32(ref this.Id);
			reader.ReadI32(ref this.Progress);
		}
	}
}
