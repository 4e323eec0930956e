/*
 * Describes server message 10110, whose payload is one signed 32-bit integer that UnPackMsg reads
 * into UserGold, with nothing read after it.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Room {
	public class S2C10110 : MessageBase {
		public int UserGold;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C10110()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10110;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref UserGold);
		}
	}
}
