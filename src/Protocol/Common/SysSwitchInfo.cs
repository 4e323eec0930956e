/*
 * Moves a Type, a Status and a Channel string as one message body. The two 32-bit integers come
 * before the string, and UnPackMsg reads them back in that same order.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class SysSwitchInfo : MessageBase
	{
		public int Type;
		
		public int Status;
		
		public string Channel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SysSwitchInfo()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(this.Type);
			writer.WriteI32(this.Status);
			// The string comes last in the layout, so any field added after it must also be read
			// after ReadStr in UnPackMsg.
			writer.WriteStr(this.Channel, -1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref this.Type);
			reader.ReadI32(ref this.Status);
			reader.ReadStr(ref this.Channel, -1);
		}
	}
}
