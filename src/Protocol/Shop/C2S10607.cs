/*
 * Describes client message 10607, whose PackMsg sends the single OrderId string; C2S10612 also
 * writes an OrderId string as the first of its fields.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// 主动下发补单
	/// </summary>
	public class C2S10607 : MessageBase {
		/// <summary>
		/// 补单号
		/// </summary>
		public string OrderId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10607()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10607;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(OrderId, -1);
		}
	}
}
