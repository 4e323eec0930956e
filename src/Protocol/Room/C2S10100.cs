/*
 * Defines the room messages. Request classes have a PackMsg that writes either nothing or one
 * 32-bit integer to an IByteArrayWriter, and push classes have an UnPackMsg that fills fields from
 * an IByteArrayReader in a fixed order. Several request and push classes return the same id number
 * from GetMsgId, for example 10100 through 10104. The read and write order is the wire layout, so
 * any change must match the peer exactly. Most pushes pair a Uin with one changed value, while
 * S2C10102 carries a full result with two nested lists.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;

namespace Protocol.Room
{
    /*
     * 获取洗财神盘数据
     * 
     */
	public class C2S10100 : Core.Net.MessageBase
	{
		
		public C2S10100()
		{
		}
        public override uint GetMsgId() { return 10100; }

        /// <summary>
        /// Writes nothing, so the request is only its id, as with C2S10101, C2S10102, C2S10110 and
        /// C2S10111.
        /// </summary>
        public override void PackMsg(IByteArrayWriter writer)
        {

        }
	}
}


namespace Protocol.Room
{
    /*
     * 洗财神
     * 
     */
	public class C2S10101 : Core.Net.MessageBase
	{
		
		public C2S10101()
		{
		}
        public override uint GetMsgId() { return 10101; }

        public override void PackMsg(IByteArrayWriter writer)
        {

        }
	}
}


namespace Protocol.Room
{
    /*
     * 停止洗财神
     * 
     */
	public class C2S10102 : Core.Net.MessageBase
	{
		
		public C2S10102()
		{
		}
        public override uint GetMsgId() { return 10102; }

        public override void PackMsg(IByteArrayWriter writer)
        {

        }
	}
}


namespace Protocol.Room
{
    /*
     * 全屏炸弹
     * 
     */
	public class C2S10103 : Core.Net.MessageBase
	{
		
		/// <summary>
		/// Id is the bomb target, and the push S2C10103 reads an Id of the same kind alongside the
		/// Uin of the bomb user.
		/// </summary>
		public int Id;/*受击对象 */
		public C2S10103()
		{
		}
        public override uint GetMsgId() { return 10103; }

        public override void PackMsg(IByteArrayWriter writer)
        {

            writer.WriteI32(Id);
        }
	}
}


namespace Protocol.Room
{
    /*
     * 测试加钱
     * 
     */
	public class C2S10104 : Core.Net.MessageBase
	{
		
        public int UserGold;/*金币 */
		public C2S10104()
		{
		}
        public override uint GetMsgId() { return 10104; }

        public override void PackMsg(IByteArrayWriter writer)
        {

            // UserGold is written as a signed 32-bit integer, so amounts above int.MaxValue cannot
            // be expressed in this request.
            writer.WriteI32(UserGold);
        }
	}
}


namespace Protocol.Room
{
    /*
     * 用户洗财神数据推送
     * 
     */
	public class C2S10110 : Core.Net.MessageBase
	{
		
		/// <summary>
		/// Despite the push wording in its comment, this is a request class whose PackMsg writes
		/// nothing.
		/// </summary>
		public C2S10110()
		{
		}
        public override uint GetMsgId() { return 10110; }

        public override void PackMsg(IByteArrayWriter writer)
        {

        }
	}
}


namespace Protocol.Room
{
    /*
     * 获取财神帮财神排行榜数据
     * 
     */
	public class C2S10111 : Core.Net.MessageBase
	{
		
		public C2S10111()
		{
		}
        public override uint GetMsgId() { return 10111; }

        public override void PackMsg(IByteArrayWriter writer)
        {

        }
	}
}


namespace Protocol.Room
{
    /*
     * 获取商店信息
     */
	public class C2S10112 : Core.Net.MessageBase
	{
		
        public int ZoneId;/*专区ID */
		public C2S10112()
		{
		}
        public override uint GetMsgId() { return 10112; }

        public override void PackMsg(IByteArrayWriter writer)
        {

            // ZoneId is the only value in the body.
            writer.WriteI32(ZoneId);
        }
	}
}


namespace Protocol.Room
{
    /// <summary>
    /// 获取洗财神盘数据推送
    /// </summary>
	public class S2C10100 : Core.Net.MessageBase
	{
        public int UserGold;/* 金币*/
        public int Gem;/* 三方平台额外货币*/

        public override uint GetMsgId() { return 10100; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // Gold is read before Gem, and S2C10101 uses the identical two-int layout under a
            // different id.
            reader.ReadI32(ref this.UserGold);
            reader.ReadI32(ref this.Gem);
        }
	}
}


namespace Protocol.Room
{
    /// <summary>
    /// 金币数据推送
    /// </summary>
	public class S2C10101 : Core.Net.MessageBase
	{
        public int UserGold;/* 金币*/
        public int Gem;/* 三方平台额外货币*/

        public override uint GetMsgId() { return 10101; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            reader.ReadI32(ref this.UserGold);
            reader.ReadI32(ref this.Gem);
        }
	}
}


namespace Protocol.Room
{
    /// <summary>
    /// 洗财神结果推送
    /// </summary>
	public class S2C10102 : Core.Net.MessageBase
	{
        public int PosId;/* 中奖位置*/
        public int UserGold;/* 金币*/
        public int UserGem;/* 三方平台额外货币*/
        public int Rank;/* 当前排行*/
        public int EventId;/* 事件Id*/
        public int TaskFinish;/* 任务是否完成1：完成 0：未完成*/
        public float EventTime;/* 事件结束时间*/
        public List<Protocol.Common.GameUserData> OtherUser; /* 其他人信息*/
        public List<Protocol.Common.NormalMonsterData> Monsters; /* 炸弹怪物信息*/

        public override uint GetMsgId() { return 10102; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // Seven scalars come first in a fixed order, six ints and then the float EventTime,
            // followed by the two lists. Reading EventTime as an int or swapping any pair would
            // misalign everything after it.
            reader.ReadI32(ref this.PosId);
            reader.ReadI32(ref this.UserGold);
            reader.ReadI32(ref this.UserGem);
            reader.ReadI32(ref this.Rank);
            reader.ReadI32(ref this.EventId);
            reader.ReadI32(ref this.TaskFinish);
            reader.ReadFloat(ref this.EventTime);
            // The sizes of OtherUser and Monsters are set inside ReadArray, not by any field of
            // this class.
            reader.ReadArray<Protocol.Common.GameUserData>(out this.OtherUser);
            reader.ReadArray<Protocol.Common.NormalMonsterData>(out this.Monsters);
        }
	}
}


namespace Protocol.Room
{
    /// <summary>
    /// 全屏炸弹结果推送
    /// </summary>
	public class S2C10103 : Core.Net.MessageBase
	{
        public int Uin;/* 炸弹使用者Uin*/
        public int Id;/* 受击对象Uin*/

        public override uint GetMsgId() { return 10103; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // Uin, the bomb user, is read before Id, the target, so swapping them would attribute
            // the bomb to the wrong player.
            reader.ReadI32(ref this.Uin);
            reader.ReadI32(ref this.Id);
        }
	}
}


namespace Protocol.Room
{
    /// <summary>
    /// 金币变更推送
    /// </summary>
	public class S2C10104 : Core.Net.MessageBase
	{
        public int Uin;/* Uin*/
        public int UserGold;/* 金币*/

        public override uint GetMsgId() { return 10104; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            reader.ReadI32(ref this.Uin);
            reader.ReadI32(ref this.UserGold);
        }
	}
}


namespace Protocol.Room
{
    /// <summary>
    /// 额外货币（钻石）变更推送
    /// </summary>
	public class S2C10105 : Core.Net.MessageBase
	{
        public int Uin;/* Uin*/
        public int Gem;/* 额外货币（目前是钻石）*/

        public override uint GetMsgId() { return 10105; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // Same Uin-then-value layout as S2C10104, with Gem in place of UserGold.
            reader.ReadI32(ref this.Uin);
            reader.ReadI32(ref this.Gem);
        }
	}
}


namespace Protocol.Room
{
    /// <summary>
    /// 财神帮财神Rank变更推送
    /// </summary>
	public class S2C10106 : Core.Net.MessageBase
	{
        public int Uin;/* Uin*/
        public int Rank;/* 财神帮财神Rank*/

        public override uint GetMsgId() { return 10106; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // Uin then Rank, matching the two-integer layout of S2C10104 and S2C10105.
            reader.ReadI32(ref this.Uin);
            reader.ReadI32(ref this.Rank);
        }
	}
}
