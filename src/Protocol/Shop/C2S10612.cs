/*
 * Describes client message 10612, whose PackMsg writes six strings in a fixed order: OrderId,
 * Receipt_data, ClientIp, Device_id, ReceiptId_apple and GoodsId_apple.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// 主动下发补单
	/// </summary>
	public class C2S10612 : MessageBase {
		/// <summary>
		/// 补单号
		/// </summary>
		public string OrderId;
		public string Receipt_data;
		/// <summary>
		/// 息户端Ip
		/// </summary>
		public string ClientIp;
		/// <summary>
		/// 设备ID
		/// </summary>
		public string Device_id;
		/// <summary>
		/// 苹果订单号
		/// </summary>
		public string ReceiptId_apple;
		/// <summary>
		/// 客户端订单号
		/// </summary>
		public string GoodsId_apple;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10612()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10612;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			// Every field here is a string, so reordering these writes or inserting one in the
			// middle would shift each later value into the wrong field on the receiving side, and
			// no change of type would reveal the mistake.
			writer.WriteStr(OrderId, -1);
			writer.WriteStr(Receipt_data, -1);
			writer.WriteStr(ClientIp, -1);
			writer.WriteStr(Device_id, -1);
			writer.WriteStr(ReceiptId_apple, -1);
			writer.WriteStr(GoodsId_apple, -1);
		}
	}
}
