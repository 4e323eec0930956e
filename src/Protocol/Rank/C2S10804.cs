/*
 * Defines the rank-board messages. Request classes write their fields to an IByteArrayWriter in
 * PackMsg, and reply classes fill their fields from an IByteArrayReader in UnPackMsg. Each class
 * reports its message id through GetMsgId, and several request and reply classes share one id
 * number (10804, 10805, 10806). The order of reads and writes inside each method is the wire
 * layout, so reordering or inserting a field shifts every later value. Wealth-board replies carry
 * GoldRankData lists, while the other board replies carry UserRankPointData lists.
 */
using System;
using System.Collections.Generic;
using Core.IO;
using Core.Net;

namespace Protocol.Rank
{
    /*
     * 获取财富排行榜数据
     * 
     */
	public class C2S10804 : Core.Net.MessageBase
	{
		
        /// <summary>
        /// Written as a single 32-bit integer, and nothing here checks the sent value against the
        /// two listed kinds.
        /// </summary>
        public int Type;/*排行类型(1--财富排行榜 2--抢劫排行榜) */
		public C2S10804()
		{
		}
        public override uint GetMsgId() { return 10804; }

        public override void PackMsg(IByteArrayWriter writer)
        {

            // Type is the whole request body, one 32-bit integer and nothing else.
            writer.WriteI32(Type);
        }
	}
}


namespace Protocol.Rank
{
    /*
     * 获取财富排行榜数据
     */
	public class C2S10805 : Core.Net.MessageBase
	{
		
        public int BeginRank;/*排行起始排名,从0开始 */
        public int Count;/*每次数据个数 */
		public C2S10805()
		{
		}
        public override uint GetMsgId() { return 10805; }

        public override void PackMsg(IByteArrayWriter writer)
        {

            // BeginRank goes before Count, so with BeginRank 0 and Count 20 the body is two 32-bit
            // integers asking, per the field comments, for the first twenty entries.
            writer.WriteI32(BeginRank);
            writer.WriteI32(Count);

        }
	}
}


namespace Protocol.Rank
{
    /*
     * 获取财富排行榜数据
     */
	public class C2S10806 : Core.Net.MessageBase
	{
		
        public int BeginRank;/*排行起始排名,从0开始 */
        public int Count;/*每次数据个数 */
		public C2S10806()
		{
		}
        public override uint GetMsgId() { return 10806; }

        public override void PackMsg(IByteArrayWriter writer)
        {

            // Same two-integer layout as C2S10805, and only the id returned by GetMsgId tells them
            // apart.
            writer.WriteI32(BeginRank);
            writer.WriteI32(Count);

        }
	}
}


namespace Protocol.Rank
{
    /// <summary>
    /// 获取财富排行榜数据
    /// </summary>
	public class S2C10800 : Core.Net.MessageBase
	{
        public int LastRank;/* 上次排名(0, 100] 0 表示没有上榜*/
        public int MySort;/* 当前排名*/
        public float AwardTime;/* 下一次领奖的时间*/
        public List<Protocol.Common.GoldRankData> UserList; /* 排行榜详情*/
        public List<Protocol.Common.RankAwardCfg> RankAwardCfg; /* 财富榜奖励配置*/ 

        public override uint GetMsgId() { return 10800; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // Reads follow a fixed order of two ints, a float, then two arrays. Per the field
            // comment, a LastRank of 0 means not on the board.
            reader.ReadI32(ref this.LastRank);
            reader.ReadI32(ref this.MySort);
            reader.ReadFloat(ref this.AwardTime);
            reader.ReadArray<Protocol.Common.GoldRankData>(out this.UserList);
            reader.ReadArray<Protocol.Common.RankAwardCfg>(out this.RankAwardCfg);
        }
	}
}


namespace Protocol.Rank
{
    /// <summary>
    /// 获取排行榜数据
    /// </summary>
	public class S2C10801 : Core.Net.MessageBase
	{
        public int LastRank;/* 上次排名(0, 100] 0 表示没有上榜*/
        public int MySort;/* 当前排名*/
        public int UserRankPoint;/* 当前积分*/
        public float AwardTime;/* 下一次领奖的时间*/
        public List<Protocol.Common.UserRankPointData> UserList; /* 排行榜详情*/
        public List<Protocol.Common.RankAwardCfg> RankAwardCfg; /* 财富榜奖励配置*/ 

        public override uint GetMsgId() { return 10801; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            reader.ReadI32(ref this.LastRank);
            reader.ReadI32(ref this.MySort);
            // UserRankPoint sits between MySort and AwardTime, which is the only scalar difference
            // from the layout of S2C10800.
            reader.ReadI32(ref this.UserRankPoint);
            reader.ReadFloat(ref this.AwardTime);
            reader.ReadArray<Protocol.Common.UserRankPointData>(out this.UserList);
            reader.ReadArray<Protocol.Common.RankAwardCfg>(out this.RankAwardCfg);
        }
	}
}


namespace Protocol.Rank
{
    /// <summary>
    /// 财富排行榜数据更新推送
    /// </summary>
	public class S2C10802 : Core.Net.MessageBase
	{

        public override uint GetMsgId() { return 10802; }

        /// <summary>
        /// Consumes no bytes, so the message carries nothing beyond its id.
        /// </summary>
        public override void UnPackMsg(IByteArrayReader reader)
        {

        }
	}
}


namespace Protocol.Rank
{
    /// <summary>
    /// 财富信息变更更新推送
    /// </summary>
	public class S2C10803 : Core.Net.MessageBase
	{

        public override uint GetMsgId() { return 10803; }

        /// <summary>
        /// Like S2C10802, the body is empty.
        /// </summary>
        public override void UnPackMsg(IByteArrayReader reader)
        {

        }
	}
}


namespace Protocol.Rank
{
	public class S2C10804 : Core.Net.MessageBase
	{
        public int SortType;/*排行类型(1--财富排行榜 2--抢劫排行榜) */
        public int AwardType;/* 领取奖励类型，0：普通奖励，1：额外奖励 */
        public float AwardTime;/* 下一次领取时间（秒） */
        public int Value;/* 领取到的金币数量 */

        public override uint GetMsgId() { return 10804; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // AwardTime is a float read third, between the two award ints and Value. Per the field
            // comment, its unit is seconds.
            reader.ReadI32(ref this.SortType);
            reader.ReadI32(ref this.AwardType);
            reader.ReadFloat(ref this.AwardTime);
            reader.ReadI32(ref this.Value);
        }
	}
}


namespace Protocol.Rank
{
    /// <summary>
    /// 获取财富指定排名区段信息推送
    /// </summary>
	public class S2C10805 : Core.Net.MessageBase
	{
        public int BeginRank;
        public int Count;
        public List<Protocol.Common.GoldRankData> RankInfo;

        public override uint GetMsgId() { return 10805; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // Count is read as its own field, and nothing here checks it against the length of
            // RankInfo, which ReadArray determines.
            reader.ReadI32(ref this.BeginRank);
            reader.ReadI32(ref this.Count);
            reader.ReadArray<Protocol.Common.GoldRankData>(out this.RankInfo);
        }
	}
}


namespace Protocol.Rank
{
    /// <summary>
    /// 获取战力指定排名区段信息推送
    /// </summary>
	public class S2C10806 : Core.Net.MessageBase
	{
        public int BeginRank;
        public int Count;
        public List<Protocol.Common.UserRankPointData> RankInfo;

        public override uint GetMsgId() { return 10806; }

        public override void UnPackMsg(IByteArrayReader reader)
        {

            // Same layout as S2C10805, but the entries are read as UserRankPointData.
            reader.ReadI32(ref this.BeginRank);
            reader.ReadI32(ref this.Count);
            reader.ReadArray<Protocol.Common.UserRankPointData>(out this.RankInfo);
        }
	}
}
