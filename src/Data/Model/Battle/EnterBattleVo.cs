/*
 * Stores an S2C10102 message with a realtime stamp; Reset clears the message and marks the stamp
 * unset.
 */
using System;
using System.Runtime.CompilerServices;
using Protocol.Room;
using UnityEngine;

namespace Data.Model.Battle
{
    public class EnterBattleVo
    {
        public S2C10102 EnterMsg;
        public float RevTime;
        /// <summary>
        /// An unset stamp (-1) gives 0; otherwise it gives seconds elapsed, clamped at 0. For
        /// example, stamp 10 at clock 12.5 gives 2.5.
        /// </summary>
        public float RunTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return RevTime < 0 ? 0 : Math.Max(Time.realtimeSinceStartup - RevTime, 0); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            EnterMsg = null;
            RevTime = -1;
        }
    }
}
