/*
 * A marquee that, when its text is cleared, pulls the next broadcast from the cache and shows it.
 * The three-second real-time wait restarts only after a fetch, so clears inside that window show
 * nothing.
 */
using static Data.AppCache;
using Data.Model.Broadcast;
using UnityEngine;

namespace Module.Common.View
{
    public class BroadCastView : MarqueeText
    {
        private float mNextFindTime;

        protected override void OnClearText()
        {
            float curTimes = Time.realtimeSinceStartup;
            if (curTimes > mNextFindTime)
            {
                BroadcastItem item = BroadcatCache.GetInfo();
                ShowMsg(item.Info);
            }
            else
            {
                return;
            }

            mNextFindTime = Time.realtimeSinceStartup + 3f;
        }

        protected override void OnRollEnd()
        {
            mNextText = null;
            base.OnRollEnd();
        }
    }
}
