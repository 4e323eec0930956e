/*
 * Describes client message 11000, an outbound request whose PackMsg writes only the Id field as
 * one 32-bit integer; this class reads nothing back.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Share {
	public class C2S11000 : MessageBase {
		public int Id;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S11000()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 11000;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteI32(this.Id);
		}
	}
}
