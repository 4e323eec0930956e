/*
 * Packs and unpacks four 32-bit integer fields in a fixed order: InsId, Id, Path, then PosRand.
 * All four have the same width, so a pair swapped in only one of the two methods would still read
 * without error but would give mixed-up values.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class SummonMonsterData : MessageBase
	{
		public int InsId;
		
		public int Id;
		
		public int Path;
		
		public int PosRand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SummonMonsterData()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(this.InsId);
			writer.WriteI32(this.Id);
			writer.WriteI32(this.Path);
			writer.WriteI32(this.PosRand);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			// Mirrors PackMsg call for call, so the two methods must change together.
			reader.ReadI32(ref this.InsId);
			reader.ReadI32(ref this.Id);
			reader.ReadI32(ref this.Path);
			reader.ReadI32(ref this.PosRand);
		}
	}
}
