/*
 * Describes server message 10108, whose whole payload is one array of GameUserData entries;
 * UnPackMsg passes the UserData list to the reader's ReadArray, which assigns it through an out
 * parameter.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;
using Protocol.Common;

namespace Protocol.Room {
	public class S2C10108 : MessageBase {
		public List<GameUserData> UserData;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C10108()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10108;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadArray(out UserData);
		}
	}
}
