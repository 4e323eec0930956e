/*
 * Pairs an integer DailyId with a list of CurrencyInfo entries, and moves both through the byte
 * writer and reader in the same order.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class DailyAwardCfg : MessageBase
	{
		public int DailyId;

		public List<CurrencyInfo> AwardInfo;

		public DailyAwardCfg()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(DailyId);
			writer.WriteArray<CurrencyInfo>(AwardInfo);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref DailyId);
			reader.ReadArray<CurrencyInfo>(out AwardInfo);
		}
	}
}
