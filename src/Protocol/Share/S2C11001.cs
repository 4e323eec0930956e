/*
 * Describes server message 11001, a reply carrying one 32-bit Result code; it shares id 11001 with
 * the outbound C2S11001, and UnPackMsg reads nothing beyond that code.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Share {
	public class S2C11001 : MessageBase {
		/// <summary>
		/// 0:成功,1:失败
		/// </summary>
		public int Result;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C11001()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 11001;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref Result);
		}
	}
}
