/*
 * Wraps a single string, Value, as a message body. PackMsg writes it with WriteStr and UnPackMsg
 * reads it back with ReadStr, both passing -1 as the second argument.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class TextParamInfo : MessageBase
	{
		public string Value;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextParamInfo()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteStr(this.Value, -1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			// ReadStr replaces Value through ref, discarding its earlier content.
			reader.ReadStr(ref this.Value, -1);
		}
	}
}
