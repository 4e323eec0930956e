/*
 * Defines fixed-layout network messages in the Protocol.Activity namespace, each a MessageBase
 * subclass with a numeric id from GetMsgId. Outgoing C2S types serialize their public fields into
 * an IByteArrayWriter in PackMsg, and incoming S2C types fill their fields from an
 * IByteArrayReader in UnPackMsg. The wire layout is just the sequence of write or read calls, so
 * the field order in each method must match the peer exactly. Several C2S and S2C classes return
 * the same id, for example 10705 through 10709, so the id alone does not show the direction of a
 * message.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;

#pragma warning disable

namespace Protocol.Activity {
	/// <summary>
	/// Carries one integer, Id, sent through a single WriteI32 call as the whole body.
	/// </summary>
	public class C2S10705 : MessageBase {
		public int Id;

		public C2S10705() {
		}

		public override uint GetMsgId() {
			return 10705;
		}

		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteI32(Id);
		}
	}

	/// <summary>
	/// Has no payload: PackMsg writes nothing, so the message consists of its id 10706 alone.
	/// </summary>
	public class C2S10706 : MessageBase {
		public C2S10706() {
		}

		public override uint GetMsgId() {
			return 10706;
		}

		public override void PackMsg(IByteArrayWriter writer) {
		}
	}

	public class C2S10707 : MessageBase {
		public int Id;

		public C2S10707() {
		}

		public override uint GetMsgId() {
			return 10707;
		}

		public override void PackMsg(IByteArrayWriter writer) {
			writer.WriteI32(Id);
		}
	}

	public class C2S10708 : MessageBase {
		public C2S10708() {
		}

		public override uint GetMsgId() {
			return 10708;
		}

		public override void PackMsg(IByteArrayWriter writer) {
		}
	}

	public class C2S10709 : MessageBase {
		public C2S10709() {
		}

		public override uint GetMsgId() {
			return 10709;
		}

		public override void PackMsg(IByteArrayWriter writer) {
		}
	}

	public class S2C10700 : MessageBase {
		public List<int> AwardList;
		public int MonthCardDay;
		public int MonthCardGold;
		public List<LoginAwardCfg> LoginAwardCfg;

		public S2C10700() {
		}

		public override uint GetMsgId() {
			return 10700;
		}

		/// <summary>
		/// Reads two lists with two integers between them. Swapping any of these calls shifts every
		/// later field and misparses the rest of the body.
		/// </summary>
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadArray(out AwardList);
			reader.ReadI32(ref MonthCardDay);
			reader.ReadI32(ref MonthCardGold);
			reader.ReadArray(out LoginAwardCfg);
		}
	}

	public class S2C10701 : MessageBase {
		public float Time;
		public List<int> AwardList;

		public S2C10701() {
		}

		public override uint GetMsgId() {
			return 10701;
		}

		/// <summary>
		/// Time is read as a float before the list, so the sender must put the float first.
		/// </summary>
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadFloat(ref Time);
			reader.ReadArray(out AwardList);
		}
	}

	public class S2C10702 : MessageBase {
		public int UserGold;
		public int UserGem;
		public int UserRank;
		public int HeroId;
		public List<ItemInfo> Items;

		public S2C10702() {
		}

		public override uint GetMsgId() {
			return 10702;
		}

		/// <summary>
		/// Uses the same layout as S2C10705 and S2C10707 except for the extra HeroId integer after
		/// UserRank, which must be read before Items.
		/// </summary>
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref UserGold);
			reader.ReadI32(ref UserGem);
			reader.ReadI32(ref UserRank);
			reader.ReadI32(ref HeroId);
			reader.ReadArray(out Items);
		}
	}

	public class S2C10703 : MessageBase {
		public List<int> GiftList;

		public S2C10703() {
		}

		public override uint GetMsgId() {
			return 10703;
		}

		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadArray(out GiftList);
		}
	}

	public class S2C10704 : MessageBase {
		public int Gold;

		public S2C10704() {
		}

		public override uint GetMsgId() {
			return 10704;
		}

		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref Gold);
		}
	}

	public class S2C10705 : MessageBase {
		public int UserGold;
		public int UserGem;
		public int UserRank;
		public List<ItemInfo> Items;

		public S2C10705() {
		}

		public override uint GetMsgId() {
			return 10705;
		}

		/// <summary>
		/// Reads three integers and then an ItemInfo list. S2C10707 unpacks the identical sequence.
		/// </summary>
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref UserGold);
			reader.ReadI32(ref UserGem);
			reader.ReadI32(ref UserRank);
			reader.ReadArray(out Items);
		}
	}

	public class S2C10706 : MessageBase {
		public int UserGold;

		public S2C10706() {
		}

		public override uint GetMsgId() {
			return 10706;
		}

		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref UserGold);
		}
	}

	public class S2C10707 : MessageBase {
		public int UserGold;
		public int UserGem;
		public int UserRank;
		public List<ItemInfo> Items;

		public S2C10707() {
		}

		public override uint GetMsgId() {
			return 10707;
		}

		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref UserGold);
			reader.ReadI32(ref UserGem);
			reader.ReadI32(ref UserRank);
			reader.ReadArray(out Items);
		}
	}

	public class S2C10708 : MessageBase {
		public float OnlineAwardTime;
		public int OnlineAwardId;
		public List<OnlineAwardCfg> OnlineAwardCfg;

		public S2C10708() {
		}

		public override uint GetMsgId() {
			return 10708;
		}

		/// <summary>
		/// Reads a float, an integer and a list of OnlineAwardCfg in that order. ReadArray assigns
		/// the field through out, so any list held there before is replaced.
		/// </summary>
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadFloat(ref OnlineAwardTime);
			reader.ReadI32(ref OnlineAwardId);
			reader.ReadArray(out OnlineAwardCfg);
		}
	}

	public class S2C10709 : MessageBase {
		public int Result;
		public int UserGold;
		public float OnlineAwardTime;

		public S2C10709() {
		}

		public override uint GetMsgId() {
			return 10709;
		}

		/// <summary>
		/// Result comes first, followed by UserGold and the float OnlineAwardTime. Nothing here
		/// checks Result before the remaining fields are read.
		/// </summary>
		public override void UnPackMsg(IByteArrayReader reader) {
			reader.ReadI32(ref Result);
			reader.ReadI32(ref UserGold);
			reader.ReadFloat(ref OnlineAwardTime);
		}
	}
}
