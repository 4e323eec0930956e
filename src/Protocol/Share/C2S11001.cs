/*
 * Describes client message 11001, whose PackMsg writes the Cmd string through WriteStr with the
 * same -1 argument that every string field in these messages uses.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Share {
	public class C2S11001 : MessageBase {
		public string Cmd;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S11001()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 11001;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(Cmd, -1);
		}
	}
}
