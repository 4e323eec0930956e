/*
 * Describes client message 10600, whose PackMsg sends only the Version integer; the inbound
 * S2C10600 with the same id also reads a Version field.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// 商城列表
	/// </summary>
	public class C2S10600 : MessageBase {
		public int Version;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10600()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10600;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteI32(this.Version);
		}
	}
}
