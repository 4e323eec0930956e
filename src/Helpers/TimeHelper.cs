/*
 * Turns second counts into local DateTimes by adding them to the epoch start converted with the
 * current time zone. It splits durations into day, hour, minute and second parts, and formats
 * packed integer dates and HHMM times by digit position.
 */
using PureMVC.Interfaces;
using System;
using System.Runtime.CompilerServices;

namespace Helpers
{
	/// <summary>
	/// 时间帮助类
	/// </summary>
	public static class TimeHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DateTime GetTime(int timeStamp)
        {
            DateTime minTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10^7, turning them into 100-ns
            // ticks, so 60 becomes 600000000 ticks, which is one minute.
            long lTime = long.Parse(timeStamp + "0000000");
            var toNow = new System.TimeSpan(lTime);
            return minTime.Add(toNow);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DateTime ConvertIntDateTime(double d)
        {
            // Same epoch as GetTime, but takes fractional seconds, so 90.5 adds 90.5 seconds.
            return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(d);
        }


        /// <summary>
        /// 时间戳转化为 天/时/分/秒 的形式
        /// </summary>
        /// <param name="allSec">秒数</param>
        /// <param name="day">传入-1时不拆分天</param>
        /// <param name="hour">传入-1时不拆分小时</param>
        /// <param name="min">传入-1时不拆分分钟</param>
        /// <param name="sec"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static void Sec2Dhms(int allSec, ref int day, ref int hour, ref int min, ref int sec)
        {
            // A unit is split out only when its ref argument is not -1 on entry. A skipped unit
            // keeps -1 and its seconds roll into the next smaller unit, while sec is always
            // written.
            const int DAY_SECOND = 1/*天/秒*/ * 24 * 60 * 60;
            const int HOUR_SECOND = 1/*时/秒*/ * 60 * 60;
            const int MINUTE_SECOND = 1/*分/秒*/ * 60;

            //天
            if (day != -1)
            {
                day = allSec / DAY_SECOND;
                allSec %= DAY_SECOND;
            }
            //小时
            if (hour != -1)
            {
                // Example: for 90061 seconds with day skipped, hour is 25, min is 1 and sec is 1;
                // with day split, the result is 1 day, 1 hour, 1 minute and 1 second.
                hour = allSec / HOUR_SECOND;
                allSec %= HOUR_SECOND;
            }
            //分钟
            if (min != -1)
            {
                min = allSec / MINUTE_SECOND;
                allSec %= MINUTE_SECOND;
            }
            //秒
            sec = allSec;
        }

        /// <summary>
        /// 描述：将时间戳转换成时间字符串
        /// </summary>
        /// <param name="time"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string Sec2HmsStr(int time, string format = "{0}:{1}:{2}")
        {
            // day is set to -1 so hours are not capped at 24, while hour, min and sec start at 0
            // so that they get split.
            int day = -1;
            int hour = 0;
            int min = 0;
            int sec = 0;
            Sec2Dhms(time, ref day, ref hour, ref min, ref sec);
            // D2 pads to at least two digits but does not truncate, so 3725 gives 01:02:05 and
            // 360000 gives 100:00:00.
            return string.Format(format, hour.ToString("D2"), min.ToString("D2"), sec.ToString("D2"));
        }


        /// <summary>
        /// 如 2014.1.1
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetTimeStringYMD(uint timeStamp)
        {
            var dt = ConvertIntDateTime(timeStamp);
            return dt.Year + "." + dt.Month + "." + dt.Day;
        }

        /// <summary>
        /// 将int数字转为日期 例如: 
        /// 19700000转化为 1970 00 00
        /// 返回year month date三个分量
        /// </summary>
        /// <param name="date"></param>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string IntDate2StringDate(int date, out string year, out string month, out string day)
        {
            // Needs at least six characters, or Substring throws. 20140105 gives 2014, 01 and 05,
            // and any digits past the sixth go into day.
            var dStr = date.ToString();
            year = dStr.Substring(0, 4);
            month = dStr.Substring(4, 2);
            day = dStr.Substring(6);
            return dStr;
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string NumDate2StrData(uint date,string splitStr = "-")
        {
            // Padding to eight digits keeps small values sliceable, so 105 gives 0000-01-05.
            string dStr = date.ToString("00000000");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(dStr.Substring(0, 4)).Append(splitStr).Append(dStr.Substring(4, 2)).Append(splitStr).Append(dStr.Substring(6));
            return sb.ToString();
        }

        /// <summary>
        /// 时间字符串一共四位数字组成，例如1345
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string IntTime2StringTime(int time)
        {
            // Reads the number as HHMM, so 905 gives 09:05 and 12345 gives 123:45.
            int h = time/100;
            return h.ToString("00") +":"+((time%100).ToString("00"));
        }
	}
}
