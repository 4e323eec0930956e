/*
 * Describes client message 10605, whose PackMsg writes an integer Id followed by the PhoneNum
 * string.
 */
using System.Runtime.CompilerServices;
using Core.Net;
using Core.IO;

namespace Protocol.Shop {
	/// <summary>
	/// 话费兑换
	/// </summary>
	public class C2S10605 : MessageBase {
		/// <summary>
		/// 礼包Id : 1,2,3
		/// </summary>
		public int Id;
		/// <summary>
		/// 手机号
		/// </summary>
		public string PhoneNum;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public C2S10605()
			: base((ushort)0, (ushort)0) {
					}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override uint GetMsgId() {
			return 10605;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PackMsg(IByteArrayWriter writer) {
			// Id is written as given, with no check against the listed values, and it must go
			// first because the receiver expects the integer before the string.
			writer.WriteI32(Id);
			writer.WriteStr(PhoneNum, -1);
		}
	}
}
