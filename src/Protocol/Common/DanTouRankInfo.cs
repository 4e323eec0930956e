/*
 * Serializes a ranking row with two strings placed between fixed-width numbers, and the reader
 * must consume the fields in exactly the order the writer emits them.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class DanTouRankInfo : MessageBase
	{
		public uint Uin;

		public string Name;

		public short FaceId;

		public string Signature;

		public uint Count;

		public DanTouRankInfo()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteU32(Uin);
			writer.WriteStr(Name, -1);
			writer.WriteI16(FaceId);
			writer.WriteStr(Signature, -1);
			writer.WriteU32(Count);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadU32(ref Uin);
			reader.ReadStr(ref Name, -1);
			// FaceId travels as 16 bits, unlike the 32-bit Uin and Count around it.
			reader.ReadI16(ref FaceId);
			reader.ReadStr(ref Signature, -1);
			reader.ReadU32(ref Count);
		}
	}
}
