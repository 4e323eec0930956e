/*
 * Describes client message 10602, whose PackMsg writes HeroLevel and then HeroId as two 32-bit
 * integers.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// 购买英雄
	/// </summary>
	public class C2S10602 : MessageBase {
		/// <summary>
		/// 英雄等级：1,2,3,4,5
		/// </summary>
		public int HeroLevel;
		/// <summary>
		/// 英雄Id
		/// </summary>
		public int HeroId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10602()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10602;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			// HeroLevel is written exactly as given, and nothing here limits it to the values
			// listed in its comment, so callers must supply one of them.
			writer.WriteI32(HeroLevel);
			writer.WriteI32(HeroId);
		}
	}
}
