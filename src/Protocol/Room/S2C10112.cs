/*
 * Describes server message 10112, which reads a result code and then a zone id as two consecutive
 * 32-bit integers. The read order must match the order the sender writes them, or each field
 * receives the other's value.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Room {
	public class S2C10112 : MessageBase {
		/// <summary>
		/// 0: 房间不存在 1: 转让成功
		/// </summary>
		public int Result;
		/// <summary>
		/// 房间号
		/// </summary>
		public int ZoneId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C10112()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10112;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref Result);
			reader.ReadI32(ref ZoneId);
		}
	}
}
