/*
 * Serializes one shop entry of ten fields, a mix of 32-bit integers and strings. PackMsg and
 * UnPackMsg follow the same fixed order, field for field. Every string goes through WriteStr or
 * ReadStr with -1 as the second argument on both sides.
 */
namespace Protocol.Common
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using IByteArrayWriter = Core.IO.IByteArrayWriter;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	
	public class ShopDataSet : MessageBase
	{
		public int Id;
		
		public string Icon;
		
		public int Price;
		
		public int Units;
		
		public string PromotionText;
		
		public string GoodsIndex;
		
		public string Remark;
		
		public string Describe;
		
		public int Sort;
		
		public int IsBlackGold;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShopDataSet()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(this.Id);
			// Strings and integers are interleaved in this sequence. Adding or moving a field here
			// without the same change at the matching ReadStr or ReadI32 call shifts every later
			// field on read.
			writer.WriteStr(this.Icon, -1);
			writer.WriteI32(this.Price);
			writer.WriteI32(this.Units);
			writer.WriteStr(this.PromotionText, -1);
			writer.WriteStr(this.GoodsIndex, -1);
			writer.WriteStr(this.Remark, -1);
			writer.WriteStr(this.Describe, -1);
			writer.WriteI32(this.Sort);
			writer.WriteI32(this.IsBlackGold);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			// Each read assigns through ref straight into the public field, overwriting whatever
			// this instance held before.
			reader.ReadI32(ref this.Id);
			reader.ReadStr(ref this.Icon, -1);
			reader.ReadI32(ref this.Price);
			reader.ReadI32(ref this.Units);
			reader.ReadStr(ref this.PromotionText, -1);
			reader.ReadStr(ref this.GoodsIndex, -1);
			reader.ReadStr(ref this.Remark, -1);
			reader.ReadStr(ref this.Describe, -1);
			reader.ReadI32(ref this.Sort);
			reader.ReadI32(ref this.IsBlackGold);
		}
	}
}
