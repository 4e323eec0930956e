/*
 * Describes client message 10611, whose PackMsg writes an integer GoodsId and then the Device_id
 * string. It has the same two-field layout as C2S10615 and differs only in its message id and the
 * spelling of the device field.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// apple充值
	/// </summary>
	public class C2S10611 : MessageBase {
		/// <summary>
		/// 代币编号
		/// </summary>
		public int GoodsId;
		/// <summary>
		/// 设备ID
		/// </summary>
		public string Device_id;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10611()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10611;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteI32(GoodsId);
			writer.WriteStr(Device_id, -1);
		}
	}
}
