/*
 * Encodes a shop item as four 32-bit integers, a Name string and two more integers, and decodes
 * the fields back in that order.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class GoodsInfo : MessageBase
	{
		public int GoodsId;

		public int Price;

		public int Stock;

		public int Icon;

		public string Name;

		public int Type;

		public int Units;

		public GoodsInfo()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(GoodsId);
			writer.WriteI32(Price);
			writer.WriteI32(Stock);
			writer.WriteI32(Icon);
			writer.WriteStr(Name, -1);
			writer.WriteI32(Type);
			writer.WriteI32(Units);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref GoodsId);
			reader.ReadI32(ref Price);
			reader.ReadI32(ref Stock);
			reader.ReadI32(ref Icon);
			// Name is read fifth, between Icon and Type, matching its position in PackMsg, and
			// moving it in only one method misaligns Type and Units.
			reader.ReadStr(ref Name, -1);
			reader.ReadI32(ref Type);
			reader.ReadI32(ref Units);
		}
	}
}
