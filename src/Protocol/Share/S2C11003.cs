/*
 * Describes server message 11003, which UnPackMsg decodes in a fixed order: an unsigned Uin, the
 * Nick string, an unsigned Permission and the Content string. Uin here is uint and read with
 * ReadU32, while the Room messages declare Uin as int.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Share {
	/// <summary>
	/// 推送系统广播
	/// </summary>
	public class S2C11003 : MessageBase {
		/// <summary>
		/// 玩家Uin
		/// </summary>
		public uint Uin;
		/// <summary>
		/// 昵称
		/// </summary>
		public string Nick;
		/// <summary>
		/// 权限
		/// </summary>
		public uint Permission;
		/// <summary>
		/// 广播内容
		/// </summary>
		public string Content;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C11003()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 11003;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadU32(ref Uin);
			reader.ReadStr(ref Nick, -1);
			reader.ReadU32(ref Permission);
			reader.ReadStr(ref Content, -1);
		}
	}
}
