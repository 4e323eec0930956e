/*
 * Serializes a gold ranking entry with the same wire layout as DJSWeekRankInfo (I32, string, I16,
 * I32, I16, I16), except that the fourth field carries UserGold instead of Score.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class GoldRankData : MessageBase
	{
		public int Uin;

		public string Name;

		public short FaceId;

		public int UserGold;

		public short Rank;

		public short Vip;

		public GoldRankData()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(Uin);
			writer.WriteStr(Name, -1);
			// FaceId, Rank and Vip are 16-bit shorts on the wire, so their values are limited to
			// -32768 through 32767.
			writer.WriteI16(FaceId);
			writer.WriteI32(UserGold);
			writer.WriteI16(Rank);
			writer.WriteI16(Vip);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref Uin);
			reader.ReadStr(ref Name, -1);
			reader.ReadI16(ref FaceId);
			reader.ReadI32(ref UserGold);
			reader.ReadI16(ref Rank);
			reader.ReadI16(ref Vip);
		}
	}
}
