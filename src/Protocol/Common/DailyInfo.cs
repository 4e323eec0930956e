/*
 * Carries an id, a state value and a list of UserTaskInfo entries, and PackMsg and UnPackMsg
 * handle them in matching order so that a packed message unpacks to the same values.
 */
using System.Collections.Generic;
using Core.Net;
using Core.IO;

namespace Protocol.Common
{
	public class DailyInfo : MessageBase
	{
		public int Id;

		public int State;

		public List<UserTaskInfo> Progress;

		public DailyInfo()
		{
		}

		public override void PackMsg(IByteArrayWriter writer)
		{
			writer.WriteI32(Id);
			writer.WriteI32(State);
			writer.WriteArray<UserTaskInfo>(Progress);
		}

		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref Id);
			reader.ReadI32(ref State);
			reader.ReadArray<UserTaskInfo>(out Progress);
		}
	}
}
