/*
 * Encodes an exchange record that begins and ends with strings and has two 32-bit integers between
 * them, and decodes it in the same sequence, so both methods must change together if a field is
 * added or moved.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class ExchangeInfo : MessageBase
	{
		public string Name;

		public int Count;

		public int ExchangeTime;

		public string Account;

		public ExchangeInfo()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteStr(Name, -1);
			writer.WriteI32(Count);
			writer.WriteI32(ExchangeTime);
			writer.WriteStr(Account, -1);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadStr(ref Name, -1);
			reader.ReadI32(ref Count);
			reader.ReadI32(ref ExchangeTime);
			reader.ReadStr(ref Account, -1);
		}
	}
}
