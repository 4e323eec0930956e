using System;
using UnityEngine;

namespace Core.Utils
{
    /// <summary> 服务器时间(秒, Unix时间): 心跳回来时校准, 之后按本地流逝的时间推进 </summary>
    public static class ServerTimeUtil
    {
        private static uint mServerTime;
        private static float mSetTime;
        private static bool mHasSet;

        public static void SetServerTime(uint serverTime)
        {
            mServerTime = serverTime;
            mSetTime = Time.realtimeSinceStartup;
            mHasSet = true;
        }

        public static uint GetSerTime()
        {
            if (!mHasSet)
            {
                return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            return mServerTime + (uint)Math.Max(0f, Time.realtimeSinceStartup - mSetTime);
        }
    }
}
