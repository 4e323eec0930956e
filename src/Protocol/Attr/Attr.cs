/*
 * Defines message classes for Protocol.Attr on the same MessageBase pattern. C2S types write their
 * public fields in PackMsg, and the lone S2C type reads one integer in UnPackMsg. Every string
 * goes through WriteStr with -1 as the second argument, and the only list is written with
 * WriteArray. The order of calls in each PackMsg is the wire order the receiver must follow.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;

#pragma warning disable

namespace Protocol.Attr {
	public class C2S11200 : MessageBase {
		public int FaceId;

		public C2S11200() {
		}

		public override uint GetMsgId() {
			return 11200;
		}

		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteI32(FaceId);
		}
	}

	public class C2S11201 : MessageBase {
		public string UserName;

		public C2S11201() {
		}

		public override uint GetMsgId() {
			return 11201;
		}

		/// <summary>
		/// The string is passed as is, and PackMsg itself makes no null or length check before
		/// WriteStr.
		/// </summary>
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(UserName, -1);
		}
	}

	public class C2S11202 : MessageBase {
		public string PhoneNum;

		public C2S11202() {
		}

		public override uint GetMsgId() {
			return 11202;
		}

		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(PhoneNum, -1);
		}
	}

	public class C2S11203 : MessageBase {
		public string PhoneNum;
		public int Code;
		public string Pwd;

		public C2S11203() {
		}

		public override uint GetMsgId() {
			return 11203;
		}

		/// <summary>
		/// The wire order is string, integer, string, and reordering these calls breaks decoding of
		/// Code and Pwd on the other side.
		/// </summary>
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(PhoneNum, -1);
			writer.WriteI32(Code);
			writer.WriteStr(Pwd, -1);
		}
	}

	public class C2S11204 : MessageBase {
		public string OldPwd;
		public string NewPwd;

		public C2S11204() {
		}

		public override uint GetMsgId() {
			return 11204;
		}

		/// <summary>
		/// OldPwd is written before NewPwd, and both are strings. A swap would still decode but
		/// would exchange their values.
		/// </summary>
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(OldPwd, -1);
			writer.WriteStr(NewPwd, -1);
		}
	}

	public class C2S11205 : MessageBase {
		public C2S11205() {
		}

		public override uint GetMsgId() {
			return 11205;
		}

		/// <summary>
		/// Empty body: message 11205 consists of its id alone.
		/// </summary>
		public override void PackMsg(IByteArrayWriter writer) {
		}
	}

	public class C2S11206 : MessageBase {
		public string Name;
		public string IdCardNo;

		public C2S11206() {
		}

		public override uint GetMsgId() {
			return 11206;
		}

		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(Name, -1);
			writer.WriteStr(IdCardNo, -1);
		}
	}

	public class C2S11210 : MessageBase {
		public List<UserGuideInfo> UserGuide;

		public C2S11210() {
		}

		public override uint GetMsgId() {
			return 11210;
		}

		/// <summary>
		/// Sends the whole list in one WriteArray call, and the body holds nothing else.
		/// </summary>
		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteArray(UserGuide);
		}
	}

	public class C2S11211 : MessageBase {
		public string Signature;

		public C2S11211() {
		}

		public override uint GetMsgId() {
			return 11211;
		}

		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteStr(Signature, -1);
		}
	}

	public class S2C11200 : MessageBase {
		public int FaceId;

		public S2C11200() {
		}

		public override uint GetMsgId() {
			return 11200;
		}

		/// <summary>
		/// Reads back the same single integer that C2S11200 writes, under the same id 11200.
		/// </summary>
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref FaceId);
		}
	}
}
