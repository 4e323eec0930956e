/*
 * Describes server message 11000, an inbound type that shares its id with the outbound C2S11000
 * but is a separate class. UnPackMsg reads gold, gems and rank as three 32-bit integers, then the
 * ItemInfo array.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;
using Protocol.Common;

namespace Protocol.Share {
	public class S2C11000 : MessageBase {
		/// <summary>
		/// 金币
		/// </summary>
		public int UserGold;
		/// <summary>
		/// 钻石
		/// </summary>
		public int UserGem;
		/// <summary>
		/// 等级
		/// </summary>
		public int UserRank;
		/// <summary>
		/// 道具
		/// </summary>
		public List<ItemInfo> Items;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C11000()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 11000;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref UserGold);
			reader.ReadI32(ref UserGem);
			reader.ReadI32(ref UserRank);
			// The item array is read last, so all three scalar reads must come before it.
			reader.ReadArray(out Items);
		}
	}
}
