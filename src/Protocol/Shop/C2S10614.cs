/*
 * Describes client message 10614, which uses the same four-field layout as C2S10606: an integer
 * GoodsId, the Channel and DeviceId strings, then an integer Source. The two classes are separate,
 * so a layout change to one does not carry over to the other.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// 购买金币(华为)
	/// </summary>
	public class C2S10614 : MessageBase {
		/// <summary>
		/// 金币Id
		/// </summary>
		public int GoodsId;
		/// <summary>
		/// 渠道号
		/// </summary>
		public string Channel;
		/// <summary>
		/// 设备ID
		/// </summary>
		public string DeviceId;
		/// <summary>
		/// 来源
		/// </summary>
		public int Source;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10614()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10614;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteI32(GoodsId);
			writer.WriteStr(Channel, -1);
			writer.WriteStr(DeviceId, -1);
			writer.WriteI32(Source);
		}
	}
}
