/*
 * Serializes one ranking row with fields of mixed widths. Uin and FaceId are 32-bit integers, Name
 * is a string, Vip and Rank are 16-bit shorts, and RankPoint is a 32-bit integer at the end.
 * PackMsg and UnPackMsg use the same order and the same width for each field.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class UserRankPointData : MessageBase
	{
		public int Uin;
		
		public string Name;
		
		public int FaceId;
		
		public short Vip;
		
		public short Rank;
		
		public int RankPoint;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserRankPointData()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(this.Uin);
			writer.WriteStr(this.Name, -1);
			writer.WriteI32(this.FaceId);
			// Vip and Rank are written with WriteI16 to match their short type. The width of each
			// call must match on both sides; a mismatch here would misalign RankPoint on read.
			writer.WriteI16(this.Vip);
			writer.WriteI16(this.Rank);
			writer.WriteI32(this.RankPoint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref this.Uin);
			reader.ReadStr(ref this.Name, -1);
			reader.ReadI32(ref this.FaceId);
			reader.ReadI16(ref this.Vip);
			reader.ReadI16(ref this.Rank);
			reader.ReadI32(ref this.RankPoint);
		}
	}
}
