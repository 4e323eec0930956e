/*
 * Keeps marquee (跑马灯) messages and hands them out one at a time. AddInfo records each message
 * twice: once in a rolling window of the latest SaveCount items, and once in a pool sorted by
 * descending weight and then by arrival order. GetInfo takes from the front of the pool first.
 * When the pool is empty it cycles through the recent window. Only when both are empty does it
 * build a one-off item from a random robot config, filling in the $name, $room and $monster
 * tokens. Reset empties both lists but leaves the running index counter as it is.
 */
namespace Data.Model.Broadcast
{
    using Core;
    using Data.CfgData.Dao;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 跑马灯缓存类
    /// </summary>
    public class BroadcastCache : Singleton<BroadcastCache>, ICache
    {

        /// <summary>
        /// 跑马灯保存数量
        /// </summary>
        public const int SaveCount = 3;

        /// <summary>
        /// 跑马灯信息池容量
        /// </summary>
        public const int InfoPoolCount = 20;

        /// <summary>
        /// Running counter that gives each added item a rising Index. SortInfoList uses it to break
        /// weight ties by arrival order. Reset does not zero it.
        /// </summary>
        private int mInfoCount;

        private readonly List<BroadcastItem> mInfoList = new List<BroadcastItem>();

        /// <summary>
        /// Holds the last SaveCount added items, oldest at position 0. GetInfo rotates through
        /// these only when mInfoList is empty.
        /// </summary>
        private readonly List<BroadcastItem> mLastInfo = new List<BroadcastItem>();


        /// <summary>
        /// 新增跑马灯信息
        /// </summary>
        /// <param name="info">插入info</param>
        /// <param name="cfg">插入cfg.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddInfo(string info, BroadcastData cfg)
        {
            BroadcastItem item = new BroadcastItem();
            item.Index = mInfoCount++;
            item.Weight = cfg.weight;
            item.Info = info;

            mLastInfo.Add(item);
            // Keeps at most SaveCount entries: adding a fourth item drops the one at position 0,
            // which is the oldest.
            if (mLastInfo.Count > SaveCount)
            {
                mLastInfo.RemoveAt(0);
            }

            mInfoList.Add(item);
            // Re-sorts after every add, so position 0 always holds the highest weight and, among
            // equal weights, the lowest Index.
            mInfoList.Sort(SortInfoList);

            // Caps the pool at InfoPoolCount entries by removing position 0 of the freshly sorted
            // list.
            if (mInfoList.Count > InfoPoolCount)
            {
                mInfoList.RemoveAt(0);
            }
        }

        /// <summary>
        /// 更新跑马灯信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BroadcastItem GetInfo()
        {
            BroadcastItem firstItem;
            // Pool items are consumed: each one is returned once, highest weight first.
            if (mInfoList.Count > 0)
            {
                firstItem = mInfoList[0];
                mInfoList.RemoveAt(0);
                return firstItem;
            }

            if (mLastInfo.Count > 0)
            {
                // Rotates the window instead of removing items, so with saved items A, B and C,
                // repeated calls return A, B, C, A, and so on.
                firstItem = mLastInfo[0];
                mLastInfo.RemoveAt(0);
                mLastInfo.Add(firstItem);
                return firstItem;
            }

            firstItem = new BroadcastItem();
            // Index and Weight of -1 mark an item that was built here rather than added through
            // AddInfo.
            firstItem.Index = -1;
            firstItem.Weight = -1;

            BroadcastData data = BroadcastDao.Inst.GetRandomRobotCfg();
            if (data == null)
            {
                // With no robot config available, the caller gets an item whose Info is empty
                // instead of null.
                firstItem.Info = string.Empty;
                return firstItem;
            }

            string info = data.description;

            //替换玩家名字
            if (info.IndexOf("$name", StringComparison.Ordinal) > -1)
            {
                string rName = DataMgr.Inst.GetRandomName();

                // Replace swaps every occurrence of the token for the same randomly picked name.
                info = info.Replace("$name", rName);
            }

            //替换房间名字
            if (info.IndexOf("$room", StringComparison.Ordinal) > -1)
            {
                string rRoomName = RoomListDao.Inst.GetRandomRoom().text;

                info = info.Replace("$room", rRoomName);
            }

            //替换妖魔名字
            if (info.IndexOf("$monster", StringComparison.Ordinal) > -1)
            {
                string rMonsterName = DataMgr.Inst.GetRandomBossName();

                info = info.Replace("$monster", rMonsterName);
            }

            firstItem.Info = info;
            return firstItem;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SortInfoList(BroadcastItem a, BroadcastItem b)
        {
            // Sorts by descending weight: with a.Weight 5 and b.Weight 3 the result is -2, so a
            // goes first. Equal weights fall back to ascending Index, i.e. arrival order.
            int result = b.Weight - a.Weight;
            if (result == 0)
            {
                return a.Index - b.Index;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            mInfoList.Clear();
            mLastInfo.Clear();
        }
    }
}
