/*
 * Holds an Id and a Count as two 32-bit integers, and is the element type that DJSWeekRewardInfo
 * packs in its Rewards list.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class ItemInfo : MessageBase
	{
		public int Id;

		public int Count;

		public ItemInfo()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(Id);
			writer.WriteI32(Count);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref Id);
			reader.ReadI32(ref Count);
		}
	}
}
