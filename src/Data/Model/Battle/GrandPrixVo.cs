/*
 * Holds grand-prix state: scores, bullets, schedule strings, rankings and the weekly champion
 * list. RanksScore reports the higher of today's best score and the current score.
 * UpdateWeekChampions merges incoming champions by Week. ContinueReset clears only the current
 * run's score, today's ranking and the per-day score array. Reset returns every field to its empty
 * state and fills the score array with int.MaxValue.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Data.Model.Base;
using Protocol.Common;

namespace Data.Model.Battle
{
    public class GrandPrixVo
    {
        public const int EnterCost = 5;
        public const int MaxBulletCount = 1000;
        public int CurScore;
        public int BulletCount;
        public int DayResetInterval;
        /// <summary>
        /// YYYY-MM-DD
        /// </summary>
        public string BeginDate;
        /// <summary>
        /// YYYY-MM-DD
        /// </summary>
        public string EndDate;
        /// <summary>
        /// HH:MM
        /// </summary>
        public string BeginTime;
        /// <summary>
        /// HH:MM
        /// </summary>
        public string EndTime;

        public int WeekRanking;
        public int TodayRanking;

        /// <summary>
        /// 今日最大分数
        /// </summary>
        public int DayMaxScore;
        public bool AutoGoto;
        /// <summary>
        /// 本周积分
        /// </summary>
        public int WeekScore;

        public bool IsApplied;
        /// <summary>
        /// 每天的分数记录
        /// </summary>
        public int[] TodayScoreArr = new int[101];
        /// <summary>
        /// 两次拉取重置排名的时间间隔
        /// </summary>
        public float NextReqDayRankTime;

        /// <summary>
        /// For example, DayMaxScore 300 with CurScore 450 gives 450; on a tie, both operands hold
        /// the same value.
        /// </summary>
        public int RanksScore { [MethodImpl(MethodImplOptions.NoInlining)] get { return DayMaxScore > CurScore ? DayMaxScore : CurScore; } }
        public List<DJSWeekChampionInfo> WeekChampionList = new List<DJSWeekChampionInfo>();

        public bool IsDjsScene { [MethodImpl(MethodImplOptions.NoInlining)]get { return GameMgr.curRoom == 1; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateWeekChampions(List<DJSWeekChampionInfo> list)
        {
            // While the list is empty, the incoming entries are appended as given, including ones
            // that share a Week; duplicates are filtered only once the list has items.
            if(WeekChampionList.Count <= 0)
            {
                WeekChampionList.AddRange(list);
                return;
            }

            // Each incoming entry is checked against the list as it grows, so entries added
            // earlier in this loop also block later ones. For example, existing weeks {3} plus
            // incoming {3,4,4} leaves {3,4}.
            foreach (DJSWeekChampionInfo info in list)
            {
                bool isExist = false;
                for (int i = 0; i < WeekChampionList.Count; i++)
                {
                    if(WeekChampionList[i].Week == info.Week)
                    {
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                {
                    WeekChampionList.Add(info);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ContinueReset()
        {
            TodayRanking = 0;
            CurScore = 0;
            for (int i = 0; i < TodayScoreArr.Length; i++)
            {
                TodayScoreArr[i] = int.MaxValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            BeginDate = string.Empty;
            EndDate = string.Empty;
            BeginTime = string.Empty;
            EndTime = string.Empty;
            WeekRanking = 0;
            BulletCount = 0;
            TodayRanking = 0;
            CurScore = 0;
            DayMaxScore = 0;
            WeekScore = 0;
            IsApplied = false;
            DayResetInterval = 0;
            WeekChampionList.Clear();
            AutoGoto = false;
            for (int i = 0; i < TodayScoreArr.Length; i++)
            {
                TodayScoreArr[i] = int.MaxValue;
            }
            NextReqDayRankTime = float.MaxValue;
        }
    }
}
