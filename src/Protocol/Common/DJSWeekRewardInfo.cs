/*
 * Serializes a reward entry as two unsigned 32-bit values and a name, followed by a list of
 * ItemInfo written through the writer's array helper.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class DJSWeekRewardInfo : MessageBase
	{
		public uint Id;

		public uint Score;

		public string Name;

		public List<ItemInfo> Rewards;

		public DJSWeekRewardInfo()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteU32(Id);
			writer.WriteU32(Score);
			writer.WriteStr(Name, -1);
			writer.WriteArray<ItemInfo>(Rewards);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadU32(ref Id);
			reader.ReadU32(ref Score);
			reader.ReadStr(ref Name, -1);
			// Rewards is assigned through out, so any list the object held before the call is
			// replaced.
			reader.ReadArray<ItemInfo>(out Rewards);
		}
	}
}
