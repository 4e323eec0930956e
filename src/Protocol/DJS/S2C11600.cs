/*
 * Decodes the body of message 11600. UnPackMsg reads BeginRank and Count as 32-bit integers, then
 * a list of DJSDayRankInfo entries. GetMsgId and UnPackMsg are its only overrides.
 */
namespace Protocol.DJS
{
	using IByteArrayReader = Core.IO.IByteArrayReader;
	using MessageBase = Core.Net.MessageBase;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	using Protocol.Common;
	using System.Collections.Generic;
	
	public class S2C11600 : MessageBase
	{
		public int BeginRank;
		
		public int Count;
		
		public List<DJSDayRankInfo> RankInfos;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C11600()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId()
		{
			return 11600u;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader)
		{
			reader.ReadI32(ref this.BeginRank);
			reader.ReadI32(ref this.Count);
			// ReadArray assigns RankInfos through out, replacing any list it held before. Count is
			// read as its own field and is not passed to ReadArray.
			reader.ReadArray<DJSDayRankInfo>(out this.RankInfos);
		}
	}
}
