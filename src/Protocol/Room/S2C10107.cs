/*
 * Describes server message 10107, whose payload is two 32-bit integers that UnPackMsg reads in
 * order into Uin and then Medal; swapping the two reads would give each field the other's value.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Room {
	public class S2C10107 : MessageBase {
		public int Uin;
		/// <summary>
		/// 勋章ID
		/// </summary>
		public int Medal;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C10107()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10107;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref Uin);
			reader.ReadI32(ref Medal);
		}
	}
}
