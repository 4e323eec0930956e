/*
 * Describes client message 10601, which has no fields; its PackMsg writes nothing, so this class
 * adds no payload to the request.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// 助力金币
	/// </summary>
	public class C2S10601 : MessageBase {

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10601()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10601;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
		}
	}
}
