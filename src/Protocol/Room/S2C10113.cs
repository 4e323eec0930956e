/*
 * Describes server message 10113, which carries a player's Uin followed by a Diamond count;
 * UnPackMsg reads both as signed 32-bit integers in that order.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Room {
	/// <summary>
	/// 更新钻石信息
	/// </summary>
	public class S2C10113 : MessageBase {
		public int Uin;
		public int Diamond;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C10113()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10113;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref Uin);
			reader.ReadI32(ref Diamond);
		}
	}
}
