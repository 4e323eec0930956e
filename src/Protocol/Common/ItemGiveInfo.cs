/*
 * Serializes an item-give record as Uin and Name followed by four unsigned 32-bit values (Date,
 * ItemId, Count, IdTrade), and reads them back in the same order.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class ItemGiveInfo : MessageBase
	{
		public uint Uin;

		public string Name;

		public uint Date;

		public uint ItemId;

		public uint Count;

		public uint IdTrade;

		public ItemGiveInfo()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteU32(Uin);
			writer.WriteStr(Name, -1);
			// Date goes out as a raw unsigned 32-bit number, with no conversion applied here.
			writer.WriteU32(Date);
			writer.WriteU32(ItemId);
			writer.WriteU32(Count);
			writer.WriteU32(IdTrade);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadU32(ref Uin);
			reader.ReadStr(ref Name, -1);
			reader.ReadU32(ref Date);
			reader.ReadU32(ref ItemId);
			reader.ReadU32(ref Count);
			reader.ReadU32(ref IdTrade);
		}
	}
}
