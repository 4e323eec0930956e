/*
 * Defines five client-to-server messages with IDs 10700 to 10704. PackMsg writes nothing for any
 * of them, so the value from GetMsgId is the only thing that tells them apart.
 */
using Core.Net;
using Core.IO;

namespace Protocol.Activity
{
	public class C2S10700  : MessageBase {
		public C2S10700 () {}
		/// <summary>
		/// GetMsgId is the only member that differs between these classes; each returns the number
		/// in its own class name.
		/// </summary>
		public override uint GetMsgId() { return 10700; }
		public override void PackMsg(IByteArrayWriter writer) {
		}
	}
}
namespace Protocol.Activity
{
	public class C2S10701  : MessageBase {
		public C2S10701 () {}
		public override uint GetMsgId() { return 10701; }
		public override void PackMsg(IByteArrayWriter writer) {
		}
	}
}
namespace Protocol.Activity
{
	public class C2S10702  : MessageBase {
		public C2S10702 () {}
		public override uint GetMsgId() { return 10702; }
		public override void PackMsg(IByteArrayWriter writer) {
		}
	}
}
namespace Protocol.Activity
{
	public class C2S10703  : MessageBase {
		public C2S10703 () {}
		public override uint GetMsgId() { return 10703; }
		public override void PackMsg(IByteArrayWriter writer) {
		}
	}
}
namespace Protocol.Activity
{
	public class C2S10704  : MessageBase {
		public C2S10704 () {}
		public override uint GetMsgId() { return 10704; }
		public override void PackMsg(IByteArrayWriter writer) {
		}
	}
}
