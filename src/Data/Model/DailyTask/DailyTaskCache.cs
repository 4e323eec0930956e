/*
 * Holds daily task state: a timer value, the task list, the award data and the award count. Reset
 * clears the list, zeroes both numbers and replaces the award data with a fresh DailyData.
 */
namespace Data.Model.DailyTask
{
    using Core;
    using Protocol.Common;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Daily task cache.
    /// </summary>
    public class DailyTaskCache : Singleton<DailyTaskCache>, ICache
    {

        /// <summary>
        /// The daily time.
        /// </summary>
        public float DailyTime;

        public List<DailyInfo> DailyList = new List<DailyInfo>();

        public DailyData DailyAwardData;

        public int AwardCount;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            DailyList.Clear();
            DailyTime = 0;
            AwardCount = 0;
            // After Reset, DailyAwardData is an empty object rather than null. Before the first
            // Reset it keeps the field default of null.
            DailyAwardData = new DailyData();
        }
    }
}
