/*
 * Describes client message 10604, whose PackMsg writes the Id string. Here Id is a string, while
 * C2S10606, which has the same summary, sends an integer GoodsId.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// 购买金币
	/// </summary>
	public class C2S10604 : MessageBase {
		/// <summary>
		/// 金币Id
		/// </summary>
		public string Id;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10604()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10604;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(Id, -1);
		}
	}
}
