/*
 * Describes server message 10600, which shares its id with C2S10600. UnPackMsg reads BlackGold and
 * Version as 32-bit integers, then the ShopDataSet array.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;
using Protocol.Common;

namespace Protocol.Shop {
	public class S2C10600 : MessageBase {
		/// <summary>
		/// 大于疲劳点:黑金
		/// </summary>
		public int BlackGold;
		public int Version;
		public List<ShopDataSet> ShopDataSet;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public S2C10600()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10600;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref BlackGold);
			// Version is read second, after BlackGold; it corresponds to the Version integer that
			// C2S10600 sends.
			reader.ReadI32(ref this.Version);
			reader.ReadArray(out ShopDataSet);
		}
	}
}
