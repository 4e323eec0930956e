/*
 * Describes server message 11002, whose payload is a notice id followed by an array of
 * TextParamInfo entries. Id is declared unsigned and read with ReadU32, so if the field type
 * changes, the read call must change with it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;
using Protocol.Common;

namespace Protocol.Share {
	/// <summary>
	/// 通用系统公告信息
	/// </summary>
	public class S2C11002 : MessageBase {
		/// <summary>
		/// 公告ID
		/// </summary>
		public uint Id;
		/// <summary>
		/// 文本参数
		/// </summary>
		public List<TextParamInfo> Params;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C11002()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 11002;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadU32(ref Id);
			reader.ReadArray(out Params);
		}
	}
}
